/*
 * Checks QuestionParser: CountKeywords lowercases tokens, drops punctuation and excluded words,
 * and orders by count, while ContainsKeyword needs a whole-token match.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Chime.Utils.Tests
{
	public class QuestionParserTests
	{
		[Fact]
		public void CountKeywordsLeavesOutExcludedWordsAndPunctuation()
		{
			// No other test calls InitExcludeWords, so nothing is excluded yet.
			Assert.Equal(new[] { new KeyValuePair<string, int>("how", 1), new KeyValuePair<string, int>("vpn", 1) },
				QuestionParser.CountKeywords(new[] { "How VPN?" }));

			var excludeFile = Path.GetTempFileName();
			// Entries are trimmed and lowercased before use, as " I " and "The" still exclude i
			// and the.
			File.WriteAllLines(excludeFile, new[] { "how", " I ", "The", "do", "my" });
			QuestionParser.InitExcludeWords(excludeFile);

			var counts = QuestionParser.CountKeywords(new[]
			{
				"How do I reset the password?",
				"Password reset fails, again!",
				"Can't reset my VPN password."
			});

			// Ties follow first-seen order here: reset and password both have 3, then the singles
			// come as they appear, and the apostrophe in can't stays.
			Assert.Equal(new[]
			{
				new KeyValuePair<string, int>("reset", 3),
				new KeyValuePair<string, int>("password", 3),
				new KeyValuePair<string, int>("fails", 1),
				new KeyValuePair<string, int>("again", 1),
				new KeyValuePair<string, int>("can't", 1),
				new KeyValuePair<string, int>("vpn", 1)
			}, counts);
		}

		[Fact]
		public void ContainsKeywordMatchesWholeTokensOnly()
		{
			Assert.True(QuestionParser.ContainsKeyword("Is the VPN down?", "vpn"));
			Assert.True(QuestionParser.ContainsKeyword("Reset my password.", "Password"));
			// VPNclient is one token, so vpn is not found in it.
			Assert.False(QuestionParser.ContainsKeyword("Is the VPNclient down?", "vpn"));
		}
	}
}
