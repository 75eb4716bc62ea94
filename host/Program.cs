// The start: scene 0 comes up, then one command per line on standard input (README).
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Commands.Start();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && Commands.Run(line, Console.Out)) { }
	}
}
