using System;
using UnityEngine;

/// <summary>
/// Plays the host's part: registers the scenes, loads the one named on the command line and plays
/// the commands read on standard input, one a line.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- Title|Village|Arena < input.txt");
			return 2;
		}
		Scenes.Register();
		Application.LoadLevel(args[0]);
		Host host = new Host(Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!host.Execute(line))
				break;
		return 0;
	}
}
