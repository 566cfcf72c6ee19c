/*
 * Turns one parsed recipe object into an XML recipe document on disk. WriteBeerXMLFile opens a
 * UTF-8, indented MyXmlTextWriter on the output path and writes the RECIPES/RECIPE wrapper and
 * header values. It then calls the style, hops, fermentables, misc, yeast, water and mash writers
 * in that order, and each one appends nested elements to the same open writer. The LookUp methods
 * turn numeric codes from the recipe into text, and all of them except LookUpMashStepType fall
 * back to a default for unknown codes. Unit conversions go through one shared Calcs instance that
 * is created on first use.
 */
using System;
using System.IO;

namespace Brewing.Transforms
{
	class BeerXMLWriter
	{
		/// <summary>
		/// Backing field for BeerMath. It stays null until the property is first read, then holds
		/// the one Calcs instance used by every BeerXMLWriter.
		/// </summary>
		private static Brewing.Math.Calcs _BeerMath = null;
		public static Brewing.Math.Calcs BeerMath {
			get {
				// The first read builds the instance, and every later read returns that same
				// object.
				if (_BeerMath==null)
				{
					_BeerMath = new Brewing.Math.Calcs();
				}
				return _BeerMath;
			}
		}
		/// <summary>
		/// Writes the STYLE block from the recipe's style record. Text fields go through ToString,
		/// coded fields go through the LookUp methods, and numeric ranges go through whichever
		/// formatting overload matches their field type.
		/// </summary>
		public void WriteStyle(Brewing.FileLayout.Promash.File proMashRecipe,MyXmlTextWriter xWriter) 
		{
			xWriter.WriteStartElement("STYLE");							
			xWriter.WriteElementStringFullEnd("NAME",proMashRecipe.Style.SubCatName.ToString());
			xWriter.WriteElementStringFullEnd("CATEGORY",proMashRecipe.Style.CatName.ToString());
			xWriter.WriteElementStringFullEnd("VERSION","1");
			// The byte goes to the int overload, which formats with two decimals, so category 5 is
			// written as "5.00".
			xWriter.WriteElementStringFullEnd("CATEGORY_NUMBER",proMashRecipe.Style.CatNumber);
			xWriter.WriteElementStringFullEnd("STYLE_LETTER",proMashRecipe.Style.SubCatLetter.RemoveEscape());
			xWriter.WriteElementStringFullEnd("STYLE_GUIDE",LookUpStyleGuidelines(proMashRecipe.Style));
			xWriter.WriteElementStringFullEnd("TYPE",LookUpStyleCategory(proMashRecipe.Style));
			xWriter.WriteElementStringFullEnd("OG_MIN",proMashRecipe.Style.MinSG);
			xWriter.WriteElementStringFullEnd("OG_MAX",proMashRecipe.Style.MaxSG);
			xWriter.WriteElementStringFullEnd("FG_MIN",proMashRecipe.Style.MinFG);
			xWriter.WriteElementStringFullEnd("FG_MAX",proMashRecipe.Style.MaxFG);
			xWriter.WriteElementStringFullEnd("IBU_MIN",proMashRecipe.Style.MinIBU);
			xWriter.WriteElementStringFullEnd("IBU_MAX",proMashRecipe.Style.MaxIBU);
			xWriter.WriteElementStringFullEnd("COLOR_MIN",proMashRecipe.Style.MinColor);
			xWriter.WriteElementStringFullEnd("COLOR_MAX",proMashRecipe.Style.MaxColor);
			// NOTES combines the colour, malt and hop notes, and is an empty element when all
			// three notes are empty.
			xWriter.WriteElementStringFullEnd("NOTES",FormatStyleNoteString(proMashRecipe.Style));
			xWriter.WriteElementStringFullEnd("EXAMPLES",proMashRecipe.Style.Examples.ToString());
			xWriter.WriteEndElement();

		}

		/// <summary>
		/// Writes one HOP element per entry under HOPS.
		/// </summary>
		public void WriteHops(Brewing.FileLayout.Promash.File proMashRecipe,MyXmlTextWriter xWriter)
		{
			// An empty hop array goes to the else branch, which writes an empty HOPS element with
			// a full end tag instead of a wrapper with no children.
			if (proMashRecipe.Hops.Length > 0)
			{
				xWriter.WriteStartElement("HOPS");
				for (int i = 0; i < proMashRecipe.Hops.Length; i++)
				{
					xWriter.WriteStartElement("HOP");						
					xWriter.WriteElementStringFullEnd("NAME",proMashRecipe.Hops[i].Name.ToString());
					xWriter.WriteElementStringFullEnd("VERSION","1");
					xWriter.WriteElementStringFullEnd("ALPHA",proMashRecipe.Hops[i].ActualAA);
					// The hop amount is stored in ounces and is written after passing through
					// ConvertOZToKg.
					xWriter.WriteElementStringFullEnd("AMOUNT",BeerMath.ConvertOZToKg(proMashRecipe.Hops[i].Ounces));
					// USE is derived from the hop's time compared with the recipe's total boil
					// time, so both values are passed.
					xWriter.WriteElementStringFullEnd("USE",LookUpHopsUse(proMashRecipe.Header.BoilTime,proMashRecipe.Hops[i].BoilTime));
					xWriter.WriteElementStringFullEnd("TIME",proMashRecipe.Hops[i].BoilTime);
					xWriter.WriteElementStringFullEnd("NOTES",proMashRecipe.Hops[i].Notes.ToString());
					xWriter.WriteElementStringFullEnd("TYPE",LookUpHopType(proMashRecipe.Hops[i]));
					xWriter.WriteElementStringFullEnd("FORM",LookUpHopForm(proMashRecipe.Hops[i]));
					xWriter.WriteElementStringFullEnd("BETA",proMashRecipe.Hops[i].Beta);
					xWriter.WriteElementStringFullEnd("HSI",proMashRecipe.Hops[i].StorageFactor);
					xWriter.WriteElementStringFullEnd("ORIGIN",proMashRecipe.Hops[i].Origin.ToString());
					xWriter.WriteElementStringFullEnd("SUBSTITUTES",proMashRecipe.Hops[i].Substitutes.ToString());
					xWriter.WriteElementStringFullEnd("HUMULENE",proMashRecipe.Hops[i].Humulene);				
					xWriter.WriteElementStringFullEnd("CARYOPHYLLENE",proMashRecipe.Hops[i].Caryophyllene);
					xWriter.WriteElementStringFullEnd("COHUMULONE",proMashRecipe.Hops[i].Cohumulone);
					xWriter.WriteElementStringFullEnd("MYRCENE",proMashRecipe.Hops[i].Myrcene);
					xWriter.WriteEndElement();
				}
				xWriter.WriteEndElement();	
			}
			else 
			{
				xWriter.WriteElementStringFullEnd("HOPS","");
			}
		}
		/// <summary>
		/// Unlike WriteHops, this method always opens the FERMENTABLES wrapper. With no entries,
		/// the wrapper is closed with no content, which XmlTextWriter writes as a self-closing
		/// element.
		/// </summary>
		public void WriteFermentables(Brewing.FileLayout.Promash.File proMashRecipe,MyXmlTextWriter xWriter)
		{
			xWriter.WriteStartElement("FERMENTABLES");
			for (int i = 0; i < proMashRecipe.Fermentables.Length; i++)
			{
				xWriter.WriteStartElement("FERMENTABLE");						
				xWriter.WriteElementStringFullEnd("NAME",proMashRecipe.Fermentables[i].Name.ToString());
				xWriter.WriteElementStringFullEnd("VERSION","1");
				xWriter.WriteElementStringFullEnd("TYPE",LookUpFermentableType(proMashRecipe.Fermentables[i]));
				// The amount is converted from pounds to kilograms by convertLBToKG.
				xWriter.WriteElementStringFullEnd("AMOUNT",BeerMath.convertLBToKG(proMashRecipe.Fermentables[i].Amount));
				// YIELD is derived from the potential by ConvertPotentialToYield, and the raw
				// potential is still written on the next line as POTENTIAL.
				xWriter.WriteElementStringFullEnd("YIELD",BeerMath.ConvertPotentialToYield(proMashRecipe.Fermentables[i].Potential));
				xWriter.WriteElementStringFullEnd("POTENTIAL",proMashRecipe.Fermentables[i].Potential);
				xWriter.WriteElementStringFullEnd("COLOR",proMashRecipe.Fermentables[i].Color);
				xWriter.WriteElementStringFullEnd("ORIGIN",proMashRecipe.Fermentables[i].Origin.ToString());
				xWriter.WriteElementStringFullEnd("SUPPLIER",proMashRecipe.Fermentables[i].Supplier.ToString());
				xWriter.WriteElementStringFullEnd("NOTES",proMashRecipe.Fermentables[i].Comments.ToString());
				xWriter.WriteElementStringFullEnd("MOISTURE",proMashRecipe.Fermentables[i].Moisture);
				xWriter.WriteElementStringFullEnd("DIASTATIC_POWER",proMashRecipe.Fermentables[i].DiastaticPower);
				xWriter.WriteElementStringFullEnd("PROTEIN",proMashRecipe.Fermentables[i].Protein);
				xWriter.WriteElementStringFullEnd("MAX_IN_BATCH",proMashRecipe.Fermentables[i].Max);
				// Extract and sugar types always report No here, whatever their MustMash flag
				// holds.
				xWriter.WriteElementStringFullEnd("RECOMMENDED_MASH", LookUpFermentableMustMash(proMashRecipe.Fermentables[i]));
				xWriter.WriteEndElement();
			}
			xWriter.WriteEndElement();
		}
		/// <summary>
		/// Writes one MISC element per miscellaneous ingredient. As with fermentables, the MISCS
		/// wrapper is written even when the array is empty.
		/// </summary>
		public void WriteMisc(Brewing.FileLayout.Promash.File proMashRecipe,MyXmlTextWriter xWriter)
		{
			xWriter.WriteStartElement("MISCS");
			for (int i = 0; i < proMashRecipe.MiscIngredients.Length; i++)
			{
				xWriter.WriteStartElement("MISC");						
				xWriter.WriteElementStringFullEnd("NAME",proMashRecipe.MiscIngredients[i].Name.ToString());
				xWriter.WriteElementStringFullEnd("VERSION","1");
				xWriter.WriteElementStringFullEnd("TYPE",LookUpMiscType(proMashRecipe.MiscIngredients[i]));
				xWriter.WriteElementStringFullEnd("USE",LookUpMiscLocation(proMashRecipe.MiscIngredients[i]));

				// AMOUNT_IS_WEIGHT is written only for unit codes below 3. For any other code the
				// element is left out entirely rather than written as FALSE.
				if (proMashRecipe.MiscIngredients[i].MeasurementUnits < 3)
					xWriter.WriteElementStringFullEnd("AMOUNT_IS_WEIGHT","TRUE");

				xWriter.WriteElementStringFullEnd("USE_FOR",proMashRecipe.MiscIngredients[i].Use.ToString());
				xWriter.WriteElementStringFullEnd("NOTES",proMashRecipe.MiscIngredients[i].Comment.ToString());
				xWriter.WriteEndElement();
			}
			xWriter.WriteEndElement();
		}
		/// <summary>
		/// Only the recipe's single yeast record is written, so YEASTS always holds exactly one
		/// YEAST.
		/// </summary>
		public void WriteYeast(Brewing.FileLayout.Promash.File proMashRecipe,MyXmlTextWriter xWriter)
		{	
			xWriter.WriteStartElement("YEASTS");
			xWriter.WriteStartElement("YEAST");
			xWriter.WriteElementStringFullEnd("NAME",proMashRecipe.Yeast.Name.ToString());
			xWriter.WriteElementStringFullEnd("VERSION","1");
			xWriter.WriteElementStringFullEnd("TYPE", LookUpYeastType(proMashRecipe.Yeast));
			xWriter.WriteElementStringFullEnd("FORM", LookUpYeastMedium(proMashRecipe.Yeast));
			// AMOUNT is a fixed "1.0" string and is not taken from the recipe.
			xWriter.WriteElementStringFullEnd("AMOUNT","1.0");
			xWriter.WriteElementStringFullEnd("LABORATORY",proMashRecipe.Yeast.Lab.ToString());
			xWriter.WriteElementStringFullEnd("PRODUCT_ID",proMashRecipe.Yeast.CatNumber.ToString());
			// The single Temp value is written for both MIN_TEMP and MAX_TEMP.
			xWriter.WriteElementStringFullEnd("MIN_TEMP", proMashRecipe.Yeast.Temp);
			xWriter.WriteElementStringFullEnd("MAX_TEMP", proMashRecipe.Yeast.Temp);
			xWriter.WriteElementStringFullEnd("FLOCCULATION", LookUpYeastFlocculation(proMashRecipe.Yeast));
			// ATTENUATION is the average of the high and low values; for example, 73 and 77 give
			// 75. If both fields are integers the division truncates, so 73 and 78 also give 75.
			xWriter.WriteElementStringFullEnd("ATTENUATION", (proMashRecipe.Yeast.AttenHigh+proMashRecipe.Yeast.AttenLow)/2);
			xWriter.WriteElementStringFullEnd("NOTES",proMashRecipe.Yeast.Comments.ToString());
			xWriter.WriteEndElement();
			xWriter.WriteEndElement();
		}
		/// <summary>
		/// Writes the recipe's single water profile as WATERS/WATER. AMOUNT is fixed at "0.0", and
		/// the KnownFor text becomes NOTES.
		/// </summary>
		public void WriteWater(Brewing.FileLayout.Promash.File proMashRecipe,MyXmlTextWriter xWriter)
		{	
			xWriter.WriteStartElement("WATERS");
			xWriter.WriteStartElement("WATER");
			xWriter.WriteElementStringFullEnd("NAME",proMashRecipe.Water.Name.ToString());
			xWriter.WriteElementStringFullEnd("VERSION","1");
			xWriter.WriteElementStringFullEnd("AMOUNT","0.0");
			xWriter.WriteElementStringFullEnd("CALCIUM",proMashRecipe.Water.Calcium);
			xWriter.WriteElementStringFullEnd("BICARBONATE",proMashRecipe.Water.Bicarbonate);
			xWriter.WriteElementStringFullEnd("SULFATE",proMashRecipe.Water.Sulfate);
			xWriter.WriteElementStringFullEnd("CHLORIDE",proMashRecipe.Water.Chloride);
			xWriter.WriteElementStringFullEnd("SODIUM",proMashRecipe.Water.Sodium);
			xWriter.WriteElementStringFullEnd("MAGNESIUM",proMashRecipe.Water.Magnesium);
			xWriter.WriteElementStringFullEnd("PH",proMashRecipe.Water.PH);
			xWriter.WriteElementStringFullEnd("NOTES",proMashRecipe.Water.KnownFor.ToString());
			xWriter.WriteEndElement();
			xWriter.WriteEndElement();
		}
		/// <summary>
		/// Writes MASH with the grain and sparge temperatures, then chooses one of three MASH_STEPS
		/// forms: the recipe's own step list, steps built from the fixed rest fields, or an empty
		/// element.
		/// </summary>
		public void WriteMash(Brewing.FileLayout.Promash.File proMashRecipe, MyXmlTextWriter xWriter)
		{	
			xWriter.WriteStartElement("MASH");
			xWriter.WriteElementStringFullEnd("NAME",proMashRecipe.Mash.ScheduleName.ToString());
			xWriter.WriteElementStringFullEnd("VERSION","1");
			// Both temperatures pass through HandleOutOfRangeTemperatures before writing, as do
			// the recipe-derived step temperatures below.
			xWriter.WriteElementStringFullEnd("GRAIN_TEMP",BeerMath.HandleOutOfRangeTemperatures(proMashRecipe.Mash.Graintemp));
			xWriter.WriteElementStringFullEnd("SPARGE_TEMP",BeerMath.HandleOutOfRangeTemperatures(proMashRecipe.Mash.sparge_temp));
			// The step list is used only when steps exist and RecipeSimpleMashType is 3. A recipe
			// with steps but another type skips the middle branch, which needs zero steps, and
			// gets an empty MASH_STEPS.
			if (proMashRecipe.Mash.MashSteps > 0 && proMashRecipe.Mash.RecipeSimpleMashType == 3) 
			{//RecipeSimpleMashType complex mash and MashSteps > 0 then display each mash step
				xWriter.WriteStartElement("MASH_STEPS");
				// The loop runs up to MashSteps rather than the array length, so the steps array
				// must hold at least that many entries.
				for (int i = 0; i < proMashRecipe.Mash.MashSteps; i++)
				{
					xWriter.WriteStartElement("MASH_STEP");	
					xWriter.WriteElementStringFullEnd("NAME",proMashRecipe.Mash.steps[i].Name.ToString());
					xWriter.WriteElementStringFullEnd("VERSION","1");
					xWriter.WriteElementStringFullEnd("TYPE", LookUpMashStepType(proMashRecipe.Mash.steps[i]));
					xWriter.WriteElementStringFullEnd("INFUSE_AMOUNT",proMashRecipe.Mash.steps[i].InfuseAmount);

					// For step type 2 (Decoction in LookUpMashStepType), InfuseRatio is written as
					// DECOCTION_AMT. Any other type writes the same value as WATER_GRAIN_RATIO.
					if (proMashRecipe.Mash.steps[i].Type == 2) 
						xWriter.WriteElementStringFullEnd("DECOCTION_AMT",proMashRecipe.Mash.steps[i].InfuseRatio);
					else 
						xWriter.WriteElementStringFullEnd("WATER_GRAIN_RATIO",proMashRecipe.Mash.steps[i].InfuseRatio);

					xWriter.WriteElementStringFullEnd("INFUSE_TEMP",BeerMath.HandleOutOfRangeTemperatures(proMashRecipe.Mash.steps[i].InfuseTemp));
					xWriter.WriteElementStringFullEnd("STEP_TEMP",BeerMath.HandleOutOfRangeTemperatures(proMashRecipe.Mash.steps[i].StartTemp));
					// STEP_TIME comes from RestTime and RAMP_TIME comes from StepTime, not from
					// the like-named fields.
					xWriter.WriteElementStringFullEnd("STEP_TIME",proMashRecipe.Mash.steps[i].RestTime);
					xWriter.WriteElementStringFullEnd("RAMP_TIME",proMashRecipe.Mash.steps[i].StepTime);
					xWriter.WriteElementStringFullEnd("END_TEMP",BeerMath.HandleOutOfRangeTemperatures(proMashRecipe.Mash.steps[i].StopTemp));
					xWriter.WriteEndElement();
				}
				xWriter.WriteEndElement();
			}
			else if (proMashRecipe.Mash.MashSteps == 0 && proMashRecipe.Header.Type != 2) 
			{
					// This branch is reached only when there are no listed steps and the header
					// Type is not 2 (Extract in LookUpHeaderType). Each nonzero rest temperature
					// becomes one Infusion step, in the fixed order acid, protein, intermediate,
					// saccharification, mash out, sparge.
					xWriter.WriteStartElement("MASH_STEPS");
					// Records whether any rest produced a step, so that a placeholder can be added
					// if none did.
					bool hasWrittennewinfusion = false;

					if ( proMashRecipe.Mash.acid_rest_temp != 0 ) 
					{
						hasWrittennewinfusion = true;
						xWriter.WriteStartElement("MASH_STEP");
						xWriter.WriteElementStringFullEnd("NAME","Acid Rest");
						xWriter.WriteElementStringFullEnd("VERSION","1");
						xWriter.WriteElementStringFullEnd("TYPE","Infusion");
						xWriter.WriteElementStringFullEnd("STEP_TEMP",BeerMath.HandleOutOfRangeTemperatures(proMashRecipe.Mash.acid_rest_temp));
						xWriter.WriteElementStringFullEnd("STEP_TIME",proMashRecipe.Mash.acid_rest_time);
						xWriter.WriteEndElement();						
					}
					if ( proMashRecipe.Mash.protein_rest_temp != 0 ) 
					{
						hasWrittennewinfusion = true;
						xWriter.WriteStartElement("MASH_STEP");
						xWriter.WriteElementStringFullEnd("NAME","Protien Rest");
						xWriter.WriteElementStringFullEnd("VERSION","1");
						xWriter.WriteElementStringFullEnd("TYPE","Infusion");
						xWriter.WriteElementStringFullEnd("STEP_TEMP",BeerMath.HandleOutOfRangeTemperatures(proMashRecipe.Mash.protein_rest_temp));
						xWriter.WriteElementStringFullEnd("STEP_TIME",proMashRecipe.Mash.protein_rest_time);
						xWriter.WriteEndElement();
					}
					if ( proMashRecipe.Mash.intermediate_rest_temp != 0 ) 
					{
						hasWrittennewinfusion = true;
						xWriter.WriteStartElement("MASH_STEP");
						xWriter.WriteElementStringFullEnd("NAME","Intermediate Rest");
						xWriter.WriteElementStringFullEnd("VERSION","1");
						xWriter.WriteElementStringFullEnd("TYPE","Infusion");
						xWriter.WriteElementStringFullEnd("STEP_TEMP",BeerMath.HandleOutOfRangeTemperatures(proMashRecipe.Mash.intermediate_rest_temp));
						xWriter.WriteElementStringFullEnd("STEP_TIME",proMashRecipe.Mash.intermediate_rest_time);
						xWriter.WriteEndElement();
					}
					if ( proMashRecipe.Mash.saccharification_rest_temp != 0 ) 
					{
						hasWrittennewinfusion = true;
						xWriter.WriteStartElement("MASH_STEP");
						xWriter.WriteElementStringFullEnd("NAME","Saccharification Rest");
						xWriter.WriteElementStringFullEnd("VERSION","1");
						xWriter.WriteElementStringFullEnd("TYPE","Infusion");
						xWriter.WriteElementStringFullEnd("STEP_TEMP",BeerMath.HandleOutOfRangeTemperatures(proMashRecipe.Mash.saccharification_rest_temp));				
						xWriter.WriteElementStringFullEnd("STEP_TIME",proMashRecipe.Mash.saccharification_rest_time);
						// Only the saccharification rest carries INFUSE_AMOUNT, which is taken
						// from mash_in_qt.
						xWriter.WriteElementStringFullEnd("INFUSE_AMOUNT",proMashRecipe.Mash.mash_in_qt);
						xWriter.WriteEndElement();
					}
					if ( proMashRecipe.Mash.mash_out_rest_temp != 0 ) 
					{
						hasWrittennewinfusion = true;
						xWriter.WriteStartElement("MASH_STEP");
						xWriter.WriteElementStringFullEnd("NAME","Mash Out");
						xWriter.WriteElementStringFullEnd("VERSION","1");
						xWriter.WriteElementStringFullEnd("TYPE","Infusion");
						xWriter.WriteElementStringFullEnd("STEP_TEMP",BeerMath.HandleOutOfRangeTemperatures(proMashRecipe.Mash.mash_out_rest_temp));
						xWriter.WriteElementStringFullEnd("STEP_TIME",proMashRecipe.Mash.mash_out_rest_time_min);
						xWriter.WriteEndElement();
					}
					// sparge_temp, already written as SPARGE_TEMP above, also becomes a step when
					// it is nonzero.
					if ( proMashRecipe.Mash.sparge_temp != 0 ) 
					{
						hasWrittennewinfusion = true;
						xWriter.WriteStartElement("MASH_STEP");
						xWriter.WriteElementStringFullEnd("NAME","Sparge");
						xWriter.WriteElementStringFullEnd("VERSION","1");
						xWriter.WriteElementStringFullEnd("TYPE","Infusion");
						xWriter.WriteElementStringFullEnd("STEP_TEMP",BeerMath.HandleOutOfRangeTemperatures(proMashRecipe.Mash.sparge_temp));
						xWriter.WriteElementStringFullEnd("STEP_TIME",proMashRecipe.Mash.sparge_time);	
						xWriter.WriteEndElement();
					}
					// If every rest temperature is zero, a Mash In step with zero temperature and
					// zero time is written, so MASH_STEPS is never empty on this path. The int
					// overload prints those zeros as "0.00".
					if ( ! hasWrittennewinfusion ) 
					{
						hasWrittennewinfusion = true;
						xWriter.WriteStartElement("MASH_STEP");
						xWriter.WriteElementStringFullEnd("NAME","Mash In");
						xWriter.WriteElementStringFullEnd("VERSION","1");
						xWriter.WriteElementStringFullEnd("TYPE","Infusion");
						xWriter.WriteElementStringFullEnd("STEP_TEMP",0);
						xWriter.WriteElementStringFullEnd("STEP_TIME",0);
						xWriter.WriteEndElement();
					}
					xWriter.WriteEndElement();		
			}
			else
			{
				// Covers every other combination, such as extract recipes without steps or recipes
				// whose steps are not of mash type 3, and writes MASH_STEPS with no content and a
				// full end tag.
				xWriter.WriteElementStringFullEnd("MASH_STEPS","");
			}			
			xWriter.WriteEndElement();
		}
		/// <summary>
		/// Writes the whole recipe to outputFileNamePath, and any existing file at that path is
		/// replaced. The order of the calls below is the element order in the file, and every
		/// section writer runs while RECIPE is still open.
		/// </summary>
		public void WriteBeerXMLFile(Brewing.FileLayout.Promash.File proMashRecipe, string outputFileNamePath)
		{
			using MyXmlTextWriter xWriter = new MyXmlTextWriter(outputFileNamePath,System.Text.Encoding.UTF8);			
			// Indentation applies to every element. MyXmlTextWriter switches it off briefly only
			// while writing an empty value.
			xWriter.Formatting = System.Xml.Formatting.Indented;			
			xWriter.WriteStartDocument();
			xWriter.WriteStartElement("RECIPES");
			xWriter.WriteStartElement("RECIPE");
			xWriter.WriteElementStringFullEnd("NAME",proMashRecipe.Header.Name.ToString());
			xWriter.WriteElementStringFullEnd("VERSION","1");
			xWriter.WriteElementStringFullEnd("TYPE",LookUpHeaderType(proMashRecipe.Header));
			WriteStyle(proMashRecipe,xWriter);
			// BREWER is always written as an empty element.
			xWriter.WriteElementStringFullEnd("BREWER","");
			// Batch size and boil size are both converted by ConvertToLiters, and the boil size
			// comes from WortSize.
			xWriter.WriteElementStringFullEnd("BATCH_SIZE",BeerMath.ConvertToLiters(proMashRecipe.Header.BatchSize));
			xWriter.WriteElementStringFullEnd("BOIL_SIZE",BeerMath.ConvertToLiters(proMashRecipe.Header.WortSize));
			xWriter.WriteElementStringFullEnd("BOIL_TIME",proMashRecipe.Header.BoilTime);
			xWriter.WriteElementStringFullEnd("EFFICIENCY",BeerMath.MultiplyBy100(proMashRecipe.Header.Efficiency));
			WriteHops(proMashRecipe,xWriter);
			WriteFermentables(proMashRecipe,xWriter);
			WriteMisc(proMashRecipe,xWriter);	
			WriteYeast(proMashRecipe,xWriter);	
			WriteWater(proMashRecipe,xWriter);	
			WriteMash(proMashRecipe,xWriter);
			// NOTES comes from the mash record's recipe_notes. It is written after MASH has
			// closed, so it sits directly under RECIPE.
			xWriter.WriteElementStringFullEnd("NOTES",proMashRecipe.Mash.recipe_notes.ToString());
			// OG is rebuilt from Gravity given in thousandths: 50 becomes 1.05, which the double
			// overload writes as "1.0500".
			xWriter.WriteElementStringFullEnd("OG",proMashRecipe.Header.Gravity * 0.001 + 1);
			xWriter.WriteElementStringFullEnd("EST_COLOR_ACTUALLY_IBU",proMashRecipe.Header.TotalIBU);
			xWriter.WriteEndElement();
			xWriter.WriteEndElement();
			// Flush pushes buffered output before Close, and the using declaration disposes the
			// writer again when the method ends.
			xWriter.Flush();
			xWriter.Close();
		}
		/// <summary>
		/// LookUpHeaderType
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string LookUpHeaderType(Brewing.FileLayout.Promash.Header value) 
		{
			string rtn ="";
			// Type 0 and any unknown code map to All Grain. Code 2 is Extract, the same value that
			// WriteMash tests directly on the header.
			switch ( value.Type )
			{
				case 0:
					rtn = "All Grain";
					break;		
				case 1:
					rtn = "Partial Mash";
					break;
				case 2:
					rtn = "Extract";
					break;
				default:
					rtn = "All Grain";
					break;
			}
			return rtn;
		}
		/// <summary>
		/// LookUpStyleGuidelines
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string LookUpStyleGuidelines(Brewing.FileLayout.Promash.Style value)
		{
			string rtn ="";
			// Only code 0 gives AHA. BJCP is written both for code 1 and for any unknown code.
			switch ( value.Guidelines )
			{
				case 0:
					rtn = "AHA"; //American Homebrewers Association 
					break;		
				case 1:
					rtn = "BJCP";
					break;
				default:
					rtn = "BJCP";
					break;
			}
			return rtn;
		}
		/// <summary>
		/// LookUpStyleCategory
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string LookUpStyleCategory(Brewing.FileLayout.Promash.Style value)
		{
			string rtn ="";
			// CatType 0 and unknown codes become Ale, while codes 1 to 4 give Lager, Mixed, Mead
			// and Cider.
			switch ( value.CatType )
			{
				case 0:
					rtn = "Ale"; 
					break;		
				case 1:
					rtn = "Lager";
					break;
				case 2:
					rtn = "Mixed";
					break;
				case 3:
					rtn = "Mead";
					break;
				case 4:
					rtn = "Cider";
					break;
				default:
					rtn = "Ale";
					break;
			}
			return rtn;
		}
		/// <summary>
		/// LookUpHopsUse
		/// </summary>
		/// <param name="totalBoilTime"></param>
		/// <param name="hopBoilTime"></param>
		/// <returns></returns>
		public string LookUpHopsUse(int totalBoilTime, int hopBoilTime)
		{
			string rtn ="";

			// The first-wort test must come before the mash test, because totalBoilTime+1 is also
			// greater than totalBoilTime. For example, with a 60-minute boil, 61 gives First Wort,
			// 75 gives Mash, 0 gives Aroma, -5 gives Dry Hop and 30 gives Boil.
			if ( hopBoilTime == (totalBoilTime+1) ) 
				rtn = "First Wort";//Add first wort.
			else if ( hopBoilTime > totalBoilTime ) 
				rtn = "Mash";//Add to mash.  Always greater than boil time.
			else if ( hopBoilTime == 0 )      
				rtn = "Aroma";// Add at knockout (whirlpool)
			else if ( hopBoilTime < 0 )      
				rtn = "Dry Hop";// Add after fermentation
			else
				rtn = "Boil";

			return rtn;
		}
		/// <summary>
		/// LookUpHopType
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string LookUpHopType(Brewing.FileLayout.Promash.Hop value)
		{
			string rtn ="";
			// Code 0 and anything outside 1 to 3 fall to Both, the same text as code 3.
			switch ( value.Type )
			{
				case 1:
					rtn = "Bittering"; 
					break;		
				case 2:
					rtn = "Aroma";
					break;
				case 3:
					rtn = "Both";
					break;
				default:
					rtn = "Both";
					break;
			}
			return rtn;
		}
		/// <summary>
		/// LookUpHopForm
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string LookUpHopForm(Brewing.FileLayout.Promash.Hop value)
		{
			string rtn ="";
			// Form codes are grouped: 0-3 give Leaf, 17-19 give Plug and 33-35 give Pellet. Any
			// other code, such as 4 or 20, is written as Leaf.
			switch ( value.Form )
			{
				case 0: case 1: case 2: case 3:
					rtn = "Leaf"; 
					break;		
				case 17: case 18: case 19:
					rtn = "Plug";
					break;
				case 33: case 34: case 35:
					rtn = "Pellet";
					break;
				default:
					rtn = "Leaf";
					break;
			}
			return rtn;
		}
		/// <summary>
		/// LookUpFermentableType
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string LookUpFermentableType(Brewing.FileLayout.Promash.Fermentable value)
		{
			string rtn ="";
			// Codes 1 to 4 map to Grain, Extract, Sugar and Adjunct, while 0 and every other code
			// give Both.
			switch ( value.Type )
			{
				case 1:
					rtn = "Grain"; 
					break;		
				case 2:
					rtn = "Extract";
					break;
				case 3:
					rtn = "Sugar";
					break;
				case 4:
					rtn = "Adjunct";
					break;
				default:
					rtn = "Both";
					break;
			}
			return rtn;
		}
		/// <summary>
		/// LookUpFermentableMustMash
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string LookUpFermentableMustMash(Brewing.FileLayout.Promash.Fermentable value)
		{
			string rtn ="";
			// Types 2 and 3 (Extract and Sugar in LookUpFermentableType) are always No, whatever
			// MustMash holds. Other types give Yes only when MustMash is exactly 1.
			if (value.Type == 2 || value.Type ==3) 
				rtn = "No";				
			else if (value.MustMash == 1)
				rtn = "Yes"; 
			else 
				rtn = "No";				
			return rtn;
		}
		/// <summary>
		/// LookUpMiscType
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string LookUpMiscType(Brewing.FileLayout.Promash.MiscIngredient value)
		{
			// The mapping follows the code table below, and codes outside 0 to 5 fall back to
			// Other, the same text as code 3.
			string rtn ="";
			/*
			MiType                = 0  // spice
			MiType+1              = 1  // flavor -fruit
			MiType+2              = 2  // flavor - coffee
			MiType+3              = 3  // other
			MiType+4              = 4  // fining
			MiType+5              = 5  // herb
			*/
			switch ( value.Type )
			{
				case 0:
					rtn = "Spice"; 
					break;		
				case 1:
					rtn = "Flavor-Fruit"; 
					break;		
				case 2:
					rtn = "Flavor-Coffee"; 
					break;		
				case 3:
					rtn = "Other"; 
					break;		
				case 4:
					rtn = "Fining"; 
					break;		
				case 5:
					rtn = "Herb"; 
					break;		
				default:
					rtn = "Other";
					break;
			}
			return rtn;
		}
		/// <summary>
		/// LookUpMiscLocation
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string LookUpMiscLocation(Brewing.FileLayout.Promash.MiscIngredient value)
		{
			string rtn ="";

			// Location 0 and unknown codes map to Boil, code 1 is Primary and code 2 is Mash.
			switch ( value.Location )
			{
				case 0:
					rtn = "Boil"; 
					break;		
				case 1:
					rtn = "Primary";
					break;
				case 2:
					rtn = "Mash";
						break;
				default:
					rtn = "Boil";
					break;
			}
			return rtn;
		}
		/// <summary>
		/// LookUpYeastType
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string LookUpYeastType(Brewing.FileLayout.Promash.Yeast value)
		{
			string rtn ="";
			// Codes 0 to 3 give Ale, Lager, Wine and Champagne, and unknown codes become Ale.
			switch ( value.Type )
			{
				case 0:
					rtn = "Ale"; 
					break;		
				case 1:
					rtn = "Lager"; 
					break;		
				case 2:
					rtn = "Wine"; 
					break;		
				case 3:
					rtn = "Champagne"; 
					break;		
				default:
					rtn = "Ale"; 
					break;
			}
			return rtn;
		}
		/// <summary>
		/// LookUpYeastMedium
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string LookUpYeastMedium(Brewing.FileLayout.Promash.Yeast value)
		{
			string rtn ="";
			// Medium 0 is Dry and 2 is Slant, while 1 and unknown codes become Liquid.
			switch ( value.Medium )
			{
				case 0:
					rtn = "Dry"; 
					break;		
				case 1:
					rtn = "Liquid"; 
					break;		
				case 2:
					rtn = "Slant"; 
					break;		
				default:
					rtn = "Liquid"; 
					break;
			}
			return rtn;
		}
		/// <summary>
		/// LookUpYeastFlocculation
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string LookUpYeastFlocculation(Brewing.FileLayout.Promash.Yeast value)
		{
			string rtn ="";
			// The codes run from High at 0 to Low at 2, and unknown codes give Medium.
			switch ( value.Flocculation )
			{
				case 0:
					rtn = "High"; 
					break;		
				case 1:
					rtn = "Medium"; 
					break;		
				case 2:
					rtn = "Low"; 
					break;		
				default:
					rtn = "Medium";
					break;
			}
			return rtn;
		}
		/// <summary>
		/// LookUpMashStepType
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string LookUpMashStepType(Brewing.FileLayout.Promash.Step value)
		{
			string rtn ="";
			// There is no default case, so an unknown step type returns the empty string and
			// WriteMash writes an empty TYPE element.
			switch ( value.Type )
			{
				case 0:
					rtn = "Infusion"; 
					break;		
				case 1:
					rtn = "Temperature"; 
					break;		
				case 2:
					rtn = "Decoction"; 
					break;		
			}
			return rtn;
		}
		/// <summary>
		/// FormatStyleNoteString
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string FormatStyleNoteString(Brewing.FileLayout.Promash.Style value)
		{
			// Each nonempty note is appended with two leading spaces and a label. For example,
			// colour "Gold" and hop "Low" give "  Color Note: Gold  Hop Note: Low". When all three
			// notes are empty, the result is empty.
			System.Text.StringBuilder rtn = new System.Text.StringBuilder();
			if (value.ColorNote.ToString().Length > 0) 
				rtn.Append("  Color Note: "+value.ColorNote.ToString());		
			if (value.MaltNote.ToString().Length > 0) 
				rtn.Append("  Malt Note: "+value.MaltNote.ToString());		
			if (value.HopNote.ToString().Length > 0) 
				rtn.Append("  Hop Note: "+value.HopNote.ToString());					

			return rtn.ToString();
		}
		/// <summary>
		/// LookUpMashType
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string LookUpMashType(Brewing.FileLayout.Promash.Header value)
		{
			string rtn ="";
			// Switches on the header's Type, the same field LookUpHeaderType reads. Code 0 and
			// unknown codes give Infusion, 1 gives Direct Heat and 2 gives Decoction.
			switch ( value.Type )
			{
				case 0:
					rtn = "Infusion"; 
					break;		
				case 1:
					rtn = "Direct Heat"; 
					break;		
				case 2:
					rtn = "Decoction"; 
					break;		
				default:
					rtn = "Infusion"; 
					break;
			}
			return rtn;
		}
	}
}
