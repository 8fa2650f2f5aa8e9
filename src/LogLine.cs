/*
 * Turns raw log text into structured LogLine records. ProcessLogLines walks the input lines in
 * order and treats any line whose first token is a yyyy-MM-dd date as the start of a new entry. It
 * appends the other lines to the open entry with a newline, so stack traces stay with the entry
 * they belong to. Each finished block is parsed by the private regex constructor. ToHtml can then
 * rewrite Message in place for display.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Chime.Utils
{
	public class LogLine
	{
		/// <summary>
		/// Groups: 1 timestamp with comma milliseconds, 2 a word naming the level, 3 the class
		/// (text up to the first hyphen), 4 digits, pipes or '?' as the line number, 5 the rest;
		/// Singleline lets group 5 span the joined continuation lines.
		/// </summary>
		private static readonly Regex Regex = new Regex(@"(\d+-\d+-\d+ \d+:\d+:\d+\,\d+) - (\w+) ([^-]+)-([0-9|\?]+) (.*)",RegexOptions.Singleline);
		
		/// <summary>
		/// If the text does not match, every property keeps the empty defaults from the chained
		/// constructor; a matched level name absent from LogLevel makes Enum.Parse throw.
		/// </summary>
		private LogLine(string l) : this()
		{
			var match = Regex.Match(l);
			if (match.Success)
			{
				TimeStamp = match.Groups[1].Value;
				Level = (LogLevel)Enum.Parse(typeof (LogLevel), match.Groups[2].Value);
				Class = match.Groups[3].Value;
				LineNumber = match.Groups[4].Value;
				Message = match.Groups[5].Value;
			}
		}

		private LogLine()
		{
			TimeStamp = string.Empty;
			Level = LogLevel.DEBUG;
			Class = string.Empty;
			LineNumber = string.Empty;
			Message = string.Empty;
		}

		public string TimeStamp { get; private set; }
		public LogLevel Level { get; private set; }
		public string Class { get; private set; }
		public string LineNumber { get; private set; }
		public string Message { get; private set; }

		public override string ToString()
		{
			return String.Format("{0} - {1} {2}-{3} {4}", TimeStamp, Level, Class, LineNumber, Message);
		}
		
		/// <summary>
		/// Replaces Message rather than returning markup; it encodes first so the inserted br and
		/// nbsp tags are not themselves escaped.
		/// </summary>
		public void ToHtml()
		{
			if (!string.IsNullOrEmpty(Message)) 
			{
				Message = System.Net.WebUtility.HtmlEncode(Message).Replace("\n", "<br/>").Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;").Replace("   ", "&nbsp;&nbsp;&nbsp;");
			}
		}

		public static List<LogLine> ProcessLogLines(IEnumerable<string> lines)
		{
			if (lines == null)
				return new List<LogLine>();

			var lls = new List<LogLine>();

			// lines can have multiline exceptions, have to concatenate them
			var queue = new Queue<string>(lines);
			var currentLine = "";
			while (queue.Any())
			{
				var line = queue.Dequeue();
				var tokens = line.Split(new []{' '}, StringSplitOptions.RemoveEmptyEntries);
				// A line starting with a date closes the previous entry; all other lines, blank
				// ones included, are appended to the open entry.
				DateTime date;
				// if we're looking at a line with a timestamp, then start processing a new line
				if (tokens.Length > 0 && DateTime.TryParseExact(tokens[0], "yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out date))
				{
					if (!string.IsNullOrEmpty(currentLine))
						lls.Add(new LogLine(currentLine));
					currentLine = line;
				}
				else // if we're looking at additional lines, then append them to the current line
				{
					currentLine += "\n";
					currentLine += line;
				}
			}
			// Flushes the final entry, which the loop never adds because no later dated line
			// follows it.
			if (!string.IsNullOrEmpty(currentLine))
				lls.Add(new LogLine(currentLine));
			return lls;
		}
	}
}
