/*
 * Command-line example that prints a tab-separated keyword and count for each keyword found in a
 * questions file.
 */
using System;
using System.IO;

namespace Chime.Utils.Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.WriteLine("Usage: dotnet run --project example -- <exclude-words file> <questions file>");
				return 1;
			}

			// Load the exclusions first, because CountKeywords reads them.
			QuestionParser.InitExcludeWords(args[0]);
			foreach (var keyword in QuestionParser.CountKeywords(File.ReadAllLines(args[1])))
			{
				Console.WriteLine("{0}\t{1}", keyword.Key, keyword.Value);
			}
			return 0;
		}
	}
}
