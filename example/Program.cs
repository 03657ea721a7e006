using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game in the example host: `dotnet run --project example -- [W H]`, then one command a
/// line: tap TEXT | tap X Y | drag X Y DX DY | key NAME | wait SECONDS | quit.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		int width = args.Length > 1 ? int.Parse(args[0]) : 640;
		int height = args.Length > 1 ? int.Parse(args[1]) : 960;
		Host.Start(width, height);
		Console.Write(Host.Screen());

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2);
			string rest = words.Length > 1 ? words[1].Trim() : "";
			float[] numbers = Array.ConvertAll(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries),
				word => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN);
			switch (words[0])
			{
				case "quit":
					return;
				case "tap":
					if (numbers.Length == 2 && !float.IsNaN(numbers[0]) && !float.IsNaN(numbers[1]))
						Host.Tap(numbers[0], numbers[1]);
					else if (!Host.Tap(rest))
						Console.WriteLine("nothing drawn with the text \"" + rest + "\"");
					break;
				case "drag":
					Host.Drag(numbers[0], numbers[1], numbers[2], numbers[3]);
					break;
				case "key":
					Host.Key(rest);
					break;
				case "wait":
					Host.Wait(numbers[0]);
					break;
				default:
					Console.WriteLine("commands: tap TEXT | tap X Y | drag X Y DX DY | key NAME | wait SECONDS | quit");
					continue;
			}
			Console.Write(Host.Screen());
		}
	}
}
