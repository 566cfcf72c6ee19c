using System;

namespace Brewing.Transforms
{
	/// <summary>
	/// Converts one ProMash recipe (.rec) into one BeerXML file.
	/// </summary>
	class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: BrewingTransforms <recipe.rec> <output.xml>");
				return 1;
			}
			Brewing.FileLayout.Promash.File recipe = new Brewing.FileLayout.Promash.File(args[0]);
			new BeerXMLWriter().WriteBeerXMLFile(recipe, args[1]);
			return 0;
		}
	}
}
