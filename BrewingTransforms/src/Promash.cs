using System;
using System.IO;
using System.Text;

namespace Brewing.FileLayout.Promash
{
	/// <summary>
	/// One ProMash recipe (.rec): fixed records, little-endian, in the order Header, Style, Hops,
	/// Fermentables, MiscIngredients, Yeast, Water, Mash. The header gives the three counts.
	/// </summary>
	public class File
	{
		public Header Header;
		public Style Style;
		public Hop[] Hops;
		public Fermentable[] Fermentables;
		public MiscIngredient[] MiscIngredients;
		public Yeast Yeast;
		public Water Water;
		public Mash Mash;

		public File(string path)
		{
			using (RecordReader r = new RecordReader(System.IO.File.OpenRead(path)))
			{
				Header = new Header(r);
				Style = new Style(r);
				Hops = new Hop[Header.NumHopRecs];
				for (int i = 0; i < Hops.Length; i++)
					Hops[i] = new Hop(r);
				Fermentables = new Fermentable[Header.NumFermRecs];
				for (int i = 0; i < Fermentables.Length; i++)
					Fermentables[i] = new Fermentable(r);
				MiscIngredients = new MiscIngredient[Header.NumMiscRecs];
				for (int i = 0; i < MiscIngredients.Length; i++)
					MiscIngredients[i] = new MiscIngredient(r);
				Yeast = new Yeast(r);
				Water = new Water(r);
				Mash = new Mash(r);
			}
		}
	}

	/// <summary>
	/// Reads the .rec field kinds: little-endian numbers, and fixed text fields of single-byte
	/// Windows text that end at their first NUL byte.
	/// </summary>
	internal class RecordReader : BinaryReader
	{
		private static readonly Encoding WindowsText = CodePagesEncodingProvider.Instance.GetEncoding(1252);

		public RecordReader(Stream input) : base(input)
		{
		}
		public string ReadText(int length)
		{
			byte[] field = ReadBytes(length);
			int end = Array.IndexOf(field, (byte)0);
			return WindowsText.GetString(field, 0, end < 0 ? field.Length : end);
		}
		/// <summary>
		/// Passes over bytes that the converter does not read.
		/// </summary>
		public void Skip(int count)
		{
			ReadBytes(count);
		}
	}

	/// <summary>
	/// 126 bytes. Sizes are in US gallons, Gravity in points (52 means 1.052) and Efficiency a
	/// fraction (0.75 means 75 %).
	/// </summary>
	public class Header
	{
		public string Name;
		public int NumHopRecs, NumFermRecs, NumMiscRecs;
		public float BatchSize, WortSize, Gravity, TotalIBU, Efficiency;
		public int BoilTime;
		public byte Type;

		internal Header(RecordReader r)
		{
			Name = r.ReadText(85);
			NumHopRecs = r.ReadInt32();
			NumFermRecs = r.ReadInt32();
			NumMiscRecs = r.ReadInt32();
			BatchSize = r.ReadSingle();
			WortSize = r.ReadSingle();
			Gravity = r.ReadSingle();
			TotalIBU = r.ReadSingle();
			Efficiency = r.ReadSingle();
			BoilTime = r.ReadInt32();
			r.Skip(4);
			Type = r.ReadByte();
		}
	}

	/// <summary>
	/// 1031 bytes.
	/// </summary>
	public class Style
	{
		public string CatName, SubCatName;
		public byte CatType;
		public float MinSG, MaxSG, MinFG, MaxFG, MinIBU, MaxIBU, MinColor, MaxColor;
		public string ColorNote, MaltNote, HopNote, Examples;
		public byte CatNumber;
		public string SubCatLetter;
		public byte Guidelines;

		internal Style(RecordReader r)
		{
			CatName = r.ReadText(55);
			SubCatName = r.ReadText(55);
			CatType = r.ReadByte();
			MinSG = r.ReadSingle();
			MaxSG = r.ReadSingle();
			MinFG = r.ReadSingle();
			MaxFG = r.ReadSingle();
			r.Skip(8);
			MinIBU = r.ReadSingle();
			MaxIBU = r.ReadSingle();
			MinColor = r.ReadSingle();
			MaxColor = r.ReadSingle();
			ColorNote = r.ReadText(155);
			MaltNote = r.ReadText(155);
			HopNote = r.ReadText(155);
			r.Skip(155);
			Examples = r.ReadText(155);
			r.Skip(100);
			CatNumber = r.ReadByte();
			r.Skip(1);
			SubCatLetter = r.ReadText(1);
			r.Skip(1);
			Guidelines = r.ReadByte();
		}
	}

	/// <summary>
	/// 635 bytes. BoilTime is signed: below 0 means a dry hop.
	/// </summary>
	public class Hop
	{
		public string Name;
		public float Beta, Cohumulone, Myrcene, Humulene, Caryophyllene;
		public byte Type, Form;
		public float StorageFactor;
		public string Notes, Origin, Substitutes;
		public float ActualAA, Ounces;
		public int BoilTime;

		internal Hop(RecordReader r)
		{
			Name = r.ReadText(55);
			r.Skip(4);
			Beta = r.ReadSingle();
			r.Skip(1);
			Cohumulone = r.ReadSingle();
			Myrcene = r.ReadSingle();
			Humulene = r.ReadSingle();
			Caryophyllene = r.ReadSingle();
			Type = r.ReadByte();
			Form = r.ReadByte();
			StorageFactor = r.ReadSingle();
			Notes = r.ReadText(155);
			Origin = r.ReadText(55);
			r.Skip(155);
			Substitutes = r.ReadText(155);
			r.Skip(14);
			ActualAA = r.ReadSingle();
			r.Skip(1);
			Ounces = r.ReadSingle();
			BoilTime = r.ReadInt16();
			r.Skip(4);
		}
	}

	/// <summary>
	/// 529 bytes. Amount is in pounds; Potential is a specific gravity per pound per gallon.
	/// </summary>
	public class Fermentable
	{
		public string Name, Supplier, Origin;
		public byte Type, MustMash;
		public float Potential, Color, Moisture, Max, DiastaticPower, Protein;
		public string Comments;
		public float Amount;

		internal Fermentable(RecordReader r)
		{
			Name = r.ReadText(55);
			Supplier = r.ReadText(55);
			Origin = r.ReadText(55);
			Type = r.ReadByte();
			MustMash = r.ReadByte();
			Potential = r.ReadSingle();
			Color = r.ReadSingle();
			Moisture = r.ReadSingle();
			Max = r.ReadSingle();
			DiastaticPower = r.ReadSingle();
			Protein = r.ReadSingle();
			r.Skip(4 + 155);
			Comments = r.ReadText(155);
			r.Skip(16);
			Amount = r.ReadSingle();
			r.Skip(4);
		}
	}

	/// <summary>
	/// 589 bytes.
	/// </summary>
	public class MiscIngredient
	{
		public string Name;
		public byte Type, Location, MeasurementUnits;
		public string Use, Comment;

		internal MiscIngredient(RecordReader r)
		{
			Name = r.ReadText(55);
			Type = r.ReadByte();
			r.Skip(4);
			Location = r.ReadByte();
			r.Skip(1);
			MeasurementUnits = r.ReadByte();
			r.Skip(4);
			Use = r.ReadText(255);
			Comment = r.ReadText(255);
			r.Skip(4 + 8);
		}
	}

	/// <summary>
	/// 473 bytes. Temp is in °F, the attenuations in percent.
	/// </summary>
	public class Yeast
	{
		public string Name, Lab, CatNumber;
		public byte Type, Medium;
		public string Comments;
		public int AttenLow, AttenHigh;
		public float Temp;
		public byte Flocculation;

		internal Yeast(RecordReader r)
		{
			Name = r.ReadText(55);
			Lab = r.ReadText(55);
			CatNumber = r.ReadText(25);
			Type = r.ReadByte();
			Medium = r.ReadByte();
			r.Skip(155);
			Comments = r.ReadText(155);
			r.Skip(8);
			AttenLow = r.ReadInt32();
			AttenHigh = r.ReadInt32();
			Temp = r.ReadSingle();
			Flocculation = r.ReadByte();
			r.Skip(5);
		}
	}

	/// <summary>
	/// 222 bytes. The ions are in ppm.
	/// </summary>
	public class Water
	{
		public string Name;
		public float Calcium, Magnesium, Sodium, Sulfate, Chloride, Bicarbonate, PH;
		public string KnownFor;

		internal Water(RecordReader r)
		{
			Name = r.ReadText(27);
			Calcium = r.ReadSingle();
			Magnesium = r.ReadSingle();
			Sodium = r.ReadSingle();
			r.Skip(4);
			Sulfate = r.ReadSingle();
			Chloride = r.ReadSingle();
			Bicarbonate = r.ReadSingle();
			PH = r.ReadSingle();
			KnownFor = r.ReadText(163);
		}
	}

	/// <summary>
	/// 23532 bytes: the simple rests (°F and minutes; a temperature of 0 means the rest is not
	/// used), the notes, and always all 50 steps, of which MashSteps are used.
	/// </summary>
	public class Mash
	{
		public byte RecipeSimpleMashType;
		public int acid_rest_temp, acid_rest_time;
		public int protein_rest_temp, protein_rest_time;
		public int intermediate_rest_temp, intermediate_rest_time;
		public int saccharification_rest_temp, saccharification_rest_time;
		public int mash_out_rest_temp, mash_out_rest_time_min;
		public int sparge_temp, sparge_time;
		public float mash_in_qt;
		public string recipe_notes;
		public int MashSteps, Graintemp;
		public Step[] steps = new Step[50];
		public string ScheduleName;

		internal Mash(RecordReader r)
		{
			RecipeSimpleMashType = r.ReadByte();
			r.Skip(8);
			acid_rest_temp = r.ReadInt32();
			acid_rest_time = r.ReadInt32();
			protein_rest_temp = r.ReadInt32();
			protein_rest_time = r.ReadInt32();
			intermediate_rest_temp = r.ReadInt32();
			intermediate_rest_time = r.ReadInt32();
			saccharification_rest_temp = r.ReadInt32();
			saccharification_rest_time = r.ReadInt32();
			mash_out_rest_temp = r.ReadInt32();
			mash_out_rest_time_min = r.ReadInt32();
			sparge_temp = r.ReadInt32();
			sparge_time = r.ReadInt32();
			mash_in_qt = r.ReadSingle();
			r.Skip(1);
			recipe_notes = r.ReadText(4028);
			r.Skip(4028 + 255);
			MashSteps = r.ReadInt32();
			Graintemp = r.ReadInt32();
			r.Skip(4);
			for (int i = 0; i < steps.Length; i++)
				steps[i] = new Step(r);
			r.Skip(292);
			ScheduleName = r.ReadText(255);
		}
	}

	/// <summary>
	/// 292 bytes. Temperatures are in °F, times in minutes, InfuseAmount in quarts; InfuseRatio is
	/// in quarts per pound, or the decoction amount for a decoction step.
	/// </summary>
	public class Step
	{
		public string Name;
		public byte Type;
		public int StartTemp, StopTemp, InfuseTemp, RestTime, StepTime;
		public float InfuseRatio, InfuseAmount;

		internal Step(RecordReader r)
		{
			Name = r.ReadText(255);
			Type = r.ReadByte();
			StartTemp = r.ReadInt32();
			StopTemp = r.ReadInt32();
			InfuseTemp = r.ReadInt32();
			RestTime = r.ReadInt32();
			StepTime = r.ReadInt32();
			InfuseRatio = r.ReadSingle();
			InfuseAmount = r.ReadSingle();
			r.Skip(8);
		}
	}
}

namespace Brewing
{
	public static class TextExtensions
	{
		/// <summary>
		/// The text without control characters; a text of only NUL gives "".
		/// </summary>
		public static string RemoveEscape(this string value)
		{
			return new string(Array.FindAll(value.ToCharArray(), c => !char.IsControl(c)));
		}
	}
}
