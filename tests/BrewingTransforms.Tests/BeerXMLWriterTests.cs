/*
 * Checks the BeerXML conversion end to end through Program.Main, and section by section through
 * BeerXMLWriter, using the sample.rec recipe that PromashFileTests.Sample reads. Section tests
 * write one section inside a RECIPE element with Write, then compare either the XML text or parsed
 * element values. xUnit makes a new instance for each test, so each test gets a freshly read
 * recipe and may change its fields before writing.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Xunit;

namespace Brewing.Transforms.Tests
{
	public class BeerXMLWriterTests
	{
		private readonly BeerXMLWriter writer = new BeerXMLWriter();
		private readonly Brewing.FileLayout.Promash.File recipe = PromashFileTests.Sample();

		/// <summary>
		/// One section, written inside a RECIPE element as WriteBeerXMLFile writes it.
		/// </summary>
		private static string Write(Action<MyXmlTextWriter> section)
		{
			StringWriter text = new StringWriter();
			MyXmlTextWriter xWriter = new MyXmlTextWriter(text);
			xWriter.Formatting = Formatting.Indented;
			xWriter.WriteStartElement("RECIPE");
			section(xWriter);
			xWriter.WriteEndElement();
			// Flush moves any buffered output into the StringWriter before its text is read.
			xWriter.Flush();
			return text.ToString();
		}

		private string[] MashStepNames()
		{
			// The section is parsed as XML, and the MASH_STEP names are returned in document
			// order.
			return XElement.Parse(Write(x => writer.WriteMash(recipe, x)))
				.Descendants("MASH_STEP").Select(s => s.Element("NAME").Value).ToArray();
		}

		[Fact]
		public void MainConvertsARecFileToBeerXML()
		{
			// A unique temporary file keeps runs from clashing; the finally block deletes it.
			string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
			CultureInfo culture = CultureInfo.CurrentCulture;
			// A culture with a decimal comma must not reach the numbers in the file.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				Assert.Equal(0, Program.Main(new[] { Path.Combine(AppContext.BaseDirectory, "sample.rec"), output }));

				XElement beerXml = XDocument.Load(output).Root.Element("RECIPE");
				Assert.Equal("Sample Pale Ale", beerXml.Element("NAME").Value);
				// The dots and four decimals in these expected values show that numbers are
				// formatted without the de-DE decimal comma.
				Assert.Equal("0.0425", beerXml.Descendants("HOP").ElementAt(2).Element("AMOUNT").Value);
				Assert.Equal("1.0520", beerXml.Element("OG").Value);
				Assert.Equal("75.0000", beerXml.Element("EFFICIENCY").Value);
				Assert.Equal("Saccharification", beerXml.Descendants("MASH_STEP").First().Element("NAME").Value);
			}
			finally
			{
				// CurrentCulture is restored so later code on this thread does not run under
				// de-DE.
				CultureInfo.CurrentCulture = culture;
				File.Delete(output);
			}
		}

		[Fact]
		public void MainPrintsUsageWithoutBothPaths()
		{
			TextWriter standardError = Console.Error;
			StringWriter error = new StringWriter();
			Console.SetError(error);
			try
			{
				// Only one path is given, so Main is expected to print usage and return 1 without
				// reading the file.
				Assert.Equal(1, Program.Main(new[] { "sample.rec" }));
			}
			finally
			{
				Console.SetError(standardError);
			}
			Assert.StartsWith("usage:", error.ToString());
		}

		[Fact]
		public void EncodesHopUseInTheHopTime()
		{
			// With a boil time of 60, the hop time carries the use: 61 gives First Wort, 75 Mash,
			// 0 Aroma, a negative time Dry Hop, and 60 Boil.
			Assert.Equal("First Wort", writer.LookUpHopsUse(60, 61));
			Assert.Equal("Mash", writer.LookUpHopsUse(60, 75));
			Assert.Equal("Aroma", writer.LookUpHopsUse(60, 0));
			Assert.Equal("Dry Hop", writer.LookUpHopsUse(60, -7));
			Assert.Equal("Boil", writer.LookUpHopsUse(60, 60));
		}

		[Fact]
		public void WritesComplexStepsWithTheDecoctionAmount()
		{
			string xml = Write(x => writer.WriteMash(recipe, x));

			Assert.Equal(new[] { "Saccharification", "Decoction to Mash Out" }, MashStepNames());
			Assert.Contains("<WATER_GRAIN_RATIO>1.2500</WATER_GRAIN_RATIO>", xml);
			// The second step's InfuseRatio of 4 is expected here as the decoction amount, not as
			// a water-to-grain ratio.
			Assert.Contains("<DECOCTION_AMT>4.0000</DECOCTION_AMT>", xml);
		}

		[Fact]
		public void WritesSimpleRestsWhenNoStepIsUsed()
		{
			recipe.Mash.RecipeSimpleMashType = 2;
			recipe.Mash.MashSteps = 0;
			Assert.Equal(new[] { "Saccharification Rest", "Mash Out", "Sparge" }, MashStepNames());

			// When the three rest temperatures are 0, those rests are not used, so only Mash In is
			// expected.
			recipe.Mash.saccharification_rest_temp = 0;
			recipe.Mash.mash_out_rest_temp = 0;
			recipe.Mash.sparge_temp = 0;
			Assert.Equal(new[] { "Mash In" }, MashStepNames());

			recipe.Header.Type = 2;
			Assert.Contains("<MASH_STEPS></MASH_STEPS>", Write(x => writer.WriteMash(recipe, x)));
		}

		[Fact]
		public void WritesAnEmptyHopListOnOneLine()
		{
			recipe.Hops = new Brewing.FileLayout.Promash.Hop[0];

			Assert.Contains("<HOPS></HOPS>", Write(x => writer.WriteHops(recipe, x)));
		}

		[Fact]
		public void FlagsOnlyWeightUnitsAsWeight()
		{
			// The sample's misc ingredient has MeasurementUnits 3, which is expected to write no
			// weight flag.
			Assert.DoesNotContain("AMOUNT_IS_WEIGHT", Write(x => writer.WriteMisc(recipe, x)));

			recipe.MiscIngredients[0].MeasurementUnits = 2;
			Assert.Contains("<AMOUNT_IS_WEIGHT>TRUE</AMOUNT_IS_WEIGHT>", Write(x => writer.WriteMisc(recipe, x)));
		}

		[Fact]
		public void LooksUpYeastFormAndFlocculationByTheirOwnCodes()
		{
			// Each field gets a different code, so a lookup that read the wrong field would return
			// a different answer.
			recipe.Yeast.Type = 1;
			recipe.Yeast.Medium = 0;
			recipe.Yeast.Flocculation = 2;

			Assert.Equal("Lager", writer.LookUpYeastType(recipe.Yeast));
			Assert.Equal("Dry", writer.LookUpYeastMedium(recipe.Yeast));
			Assert.Equal("Low", writer.LookUpYeastFlocculation(recipe.Yeast));
		}
	}
}
