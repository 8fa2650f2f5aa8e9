/*
 * Checks how LogLine parses log text, and checks the DebugJson extension that writes objects to a
 * log4net logger as indented JSON.
 */
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using Newtonsoft.Json;
using Xunit;

namespace Chime.Utils.Tests
{
	public class LoggingTests
	{
		[Fact]
		public void ProcessLogLinesJoinsMultiLineEntries()
		{
			// A line that does not open with the timestamp, level and Class-Line header is
			// appended to the previous entry's message after a newline, so these four lines give
			// two entries.
			var lines = LogLine.ProcessLogLines(new[]
			{
				"2026-12-01 10:15:30,123 - ERROR Chime.Queue.Router-42 Routing failed",
				"System.InvalidOperationException: boom",
				"\tat Chime.Queue.Router.Route()",
				"2026-12-01 10:15:31,000 - INFO Chime.Queue.Router-? Retrying <script>alert('x')</script>"
			});

			Assert.Equal(2, lines.Count);
			Assert.Equal("2026-12-01 10:15:30,123", lines[0].TimeStamp);
			Assert.Equal(LogLevel.ERROR, lines[0].Level);
			Assert.Equal("Chime.Queue.Router", lines[0].Class);
			Assert.Equal("42", lines[0].LineNumber);
			Assert.Equal("Routing failed\nSystem.InvalidOperationException: boom\n\tat Chime.Queue.Router.Route()", lines[0].Message);
			// ToString rebuilds the header and keeps a line number of ? as it is.
			Assert.Equal("2026-12-01 10:15:31,000 - INFO Chime.Queue.Router-? Retrying <script>alert('x')</script>", lines[1].ToString());

			// ToHtml rewrites Message in place: newlines become <br/>, a tab becomes four &nbsp;,
			// and markup characters are HTML-escaped.
			lines[0].ToHtml();
			Assert.Equal("Routing failed<br/>System.InvalidOperationException: boom<br/>&nbsp;&nbsp;&nbsp;&nbsp;at Chime.Queue.Router.Route()", lines[0].Message);
			lines[1].ToHtml();
			Assert.Equal("Retrying &lt;script&gt;alert(&#39;x&#39;)&lt;/script&gt;", lines[1].Message);
		}

		[Fact]
		public void DebugJsonWritesIndentedJsonToTheLog()
		{
			var appender = new MemoryAppender();
			BasicConfigurator.Configure(LogManager.GetRepository(typeof(LoggingTests).Assembly), appender);
			var log = LogManager.GetLogger(typeof(LoggingTests));
			var queue = new { Name = "Support", Experts = 3 };

			log.DebugJson(queue);
			log.DebugJson("Queue:", queue);

			var messages = appender.GetEvents().Select(e => e.RenderedMessage).ToArray();
			var json = JsonConvert.SerializeObject(queue, Formatting.Indented);
			Assert.Contains(json, messages);
			// With a label, the message is the label, then CRLF, then the JSON.
			Assert.Contains("Queue:\r\n" + json, messages);
		}
	}
}
