// The start: `dotnet run --project host [script]` reads one command a line from the script file
// or standard input and prints after each what a player would see.
using System;
using System.IO;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			Console.WriteLine(GameHost.Start());
			string line;
			while (!GameHost.Quit && (line = input.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				Console.WriteLine("> " + line.Trim());
				Console.WriteLine(GameHost.Execute(line));
			}
			GameHost.Stop();
			return 0;
		}
	}
}
