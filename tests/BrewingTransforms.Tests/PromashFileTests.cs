/*
 * Reads sample.rec from the test output folder. It checks fields in every record, in file order,
 * so a wrong record size or skip count moves every later field and fails an assertion.
 */
using System;
using System.IO;
using Xunit;

namespace Brewing.Transforms.Tests
{
	public class PromashFileTests
	{
		/// <summary>
		/// BeerXMLWriterTests also loads its recipe from here.
		/// </summary>
		public static Brewing.FileLayout.Promash.File Sample()
		{
			return new Brewing.FileLayout.Promash.File(Path.Combine(AppContext.BaseDirectory, "sample.rec"));
		}

		[Fact]
		public void ReadsEveryRecordWhereTheLayoutPutsIt()
		{
			Brewing.FileLayout.Promash.File recipe = Sample();

			Assert.Equal(3, recipe.Hops.Length);
			Assert.Equal(2, recipe.Fermentables.Length);
			Assert.Single(recipe.MiscIngredients);
			// The hop names have bytes after their NUL; the water name fills its field.
			Assert.Equal("Cascade", recipe.Hops[1].Name);
			Assert.Equal("Burton upon Trent (England)", recipe.Water.Name);
			// A signed 16-bit read keeps -7 negative, which marks a dry hop.
			Assert.Equal(-7, recipe.Hops[2].BoilTime);
			Assert.Equal(0.75f, recipe.Fermentables[1].Amount);
			Assert.Equal(3, recipe.MiscIngredients[0].MeasurementUnits);
			Assert.Equal("1056", recipe.Yeast.CatNumber);
			Assert.Equal(77, recipe.Yeast.AttenHigh);
			Assert.Equal(1, recipe.Yeast.Flocculation);
			Assert.Equal(8.0f, recipe.Water.PH);
			Assert.Equal("Pale ales", recipe.Water.KnownFor);
			Assert.Equal(170, recipe.Mash.sparge_temp);
			// The array always holds 50 steps, whatever MashSteps says.
			Assert.Equal(50, recipe.Mash.steps.Length);
			Assert.Equal("Decoction to Mash Out", recipe.Mash.steps[1].Name);
			Assert.Equal(4.0f, recipe.Mash.steps[1].InfuseRatio);
			// ScheduleName comes after all 50 steps, so it is read correctly only if every Step is
			// exactly 292 bytes.
			Assert.Equal("Single Infusion, Decoction Mash Out", recipe.Mash.ScheduleName);
		}
	}
}
