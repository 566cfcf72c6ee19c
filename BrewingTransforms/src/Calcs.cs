namespace Brewing.Math
{
	/// <summary>
	/// Converts the ProMash units (US gallons, ounces, pounds, °F, fractions and gravities) into the
	/// units that BeerXML expects.
	/// </summary>
	public class Calcs
	{
		public double ConvertOZToKg(double ounces)
		{
			return ounces * 0.028349523125;
		}
		public double convertLBToKG(double pounds)
		{
			return pounds * 0.45359237;
		}
		/// <summary>
		/// US gallons to litres.
		/// </summary>
		public double ConvertToLiters(double gallons)
		{
			return gallons * 3.785411784;
		}
		public double MultiplyBy100(double value)
		{
			return value * 100;
		}
		/// <summary>
		/// The yield in percent of sucrose's potential (1.046) from a potential given as specific
		/// gravity; for example, 1.037 gives about 80.43.
		/// </summary>
		public double ConvertPotentialToYield(double potential)
		{
			return (potential - 1) / (1.046 - 1) * 100;
		}
		/// <summary>
		/// Converts °F to °C for 32 °F to 212 °F; anything outside that range (0 for an unused
		/// field) gives 0.
		/// </summary>
		public double HandleOutOfRangeTemperatures(int fahrenheit)
		{
			if (fahrenheit < 32 || fahrenheit > 212)
				return 0;
			return (fahrenheit - 32) * 5 / 9.0;
		}
	}
}
