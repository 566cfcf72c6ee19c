/*
 * Checks the Calcs unit conversions against exact factors and worked values, and checks that
 * temperatures outside 32 °F to 212 °F give 0.
 */
using Brewing.Math;
using Xunit;

namespace Brewing.Transforms.Tests
{
	public class CalcsTests
	{
		private readonly Calcs calcs = new Calcs();

		[Fact]
		public void ConvertsUnitsAndYield()
		{
			Assert.Equal(0.028349523125, calcs.ConvertOZToKg(1), 12);
			Assert.Equal(0.45359237, calcs.convertLBToKG(1), 12);
			Assert.Equal(18.92705892, calcs.ConvertToLiters(5), 12);
			Assert.Equal(75, calcs.MultiplyBy100(0.75), 12);
			Assert.Equal(100, calcs.ConvertPotentialToYield(1.046), 9);
			// (1.037 − 1) / 0.046 × 100 = 80.4348, which rounds to 80.43 at two places.
			Assert.Equal(80.43, calcs.ConvertPotentialToYield(1.037), 2);
		}

		[Fact]
		public void ConvertsOnlyTemperaturesFromFreezingToBoiling()
		{
			Assert.Equal(0, calcs.HandleOutOfRangeTemperatures(32), 12);
			Assert.Equal(100, calcs.HandleOutOfRangeTemperatures(212), 12);
			// (152 − 32) × 5 / 9 = 600 / 9 = 66.6667.
			Assert.Equal(66.6667, calcs.HandleOutOfRangeTemperatures(152), 4);
			Assert.Equal(0, calcs.HandleOutOfRangeTemperatures(0));
			Assert.Equal(0, calcs.HandleOutOfRangeTemperatures(213));
		}
	}
}
