using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using log4net;
using SharpNL.Tokenize;
using Chime.Utils.Properties;

namespace Chime.Utils
{
	public static class QuestionParser
	{
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		
		private static HashSet<string> _excludeWords;

		/// <summary>
		/// Static field initializers such as Punctuation run before this body. If loading the model
		/// fails, Tokenizer stays null and every later tokenize call throws NullReferenceException.
		/// </summary>
		static QuestionParser()
		{
			try
			{
				var resourceStream = new MemoryStream(Resources.en_token);
				var tokenizerModel = new TokenizerModel(resourceStream);
				Tokenizer = new TokenizerME(tokenizerModel);
			}
			catch(Exception x)
			{
				Log.Error("Exception in " + x.TargetSite.Name, x);
			}
		}

		// Use the model and include a couple of punctuations just case.
		private static readonly TokenizerME Tokenizer;
		private static readonly Regex Punctuation = new Regex(@"[.,\/#!$%\^&\*;:{}=\-_`~()?]");

		/// <summary>
		/// Initializes the excluded word HashSet with the one provided.
		/// </summary>
		public static void InitExcludeWords(string excludeListFile)
		{
			// Only the first call takes effect; later calls with another file are ignored.
			if (_excludeWords != null)
				return;
			// Entries are lower-cased and trimmed so they compare against the lower-cased tokens.
			_excludeWords = new HashSet<string>(
				File.ReadAllLines(excludeListFile).Select(w => w.ToLowerInvariant().Trim()));
		}

		/// <summary>
		/// Returns a list of keyword, count pairs sorted by count, descending. The set of acceptable keywords
		/// excludes all of the words in the excluded words list on initialization (or in the file in the event
		/// that InitExcludeWords() was called already), or none if InitExcludeWords() was never called.
		/// </summary>
		/// <param name="questions">The questions that are being mined</param>
		/// <returns>An ordered list of keyword, count pairs</returns>
		public static List<KeyValuePair<string, int>> CountKeywords(IEnumerable<string> questions)
		{
			
			var dict = new Dictionary<string, int>();
			// Each question is lower-cased before tokenizing, so counts are case-insensitive. A
			// null question or a null sequence throws.
			foreach (var question in questions)
			{
				// For each token in the question that qualifies as a keyword (not punctuation
				// and not in the list of excluded keywords) update the keyword
				// dictionary.
			    var words = Tokenizer.Tokenize(question.ToLowerInvariant())
			        .Where(w => (_excludeWords == null || !_excludeWords.Contains(w)) && !Punctuation.IsMatch(w));
			    foreach (var word in words)
			    {
			        if (dict.ContainsKey(word)) dict[word]++;
			        else dict[word] = 1;
			    }
			}
			// Returning as a list since these are the intended readers.
			return dict.OrderByDescending(r => r.Value).ToList();
        }

		/// <summary>
		/// Returns if a question contains a specific keyword. This is not a naive check for substring, which commonly
		/// causes issues, it's a check that the keyword is present as a distinct token (but case-insensitive).
		/// </summary>
		/// <param name="question">Question to check for keyword</param>
		/// <param name="keyword">Keyord to check for in question</param>
		/// <returns>Whether question contains keyword</returns>
		public static bool ContainsKeyword(string question, string keyword)
		{
			// The keyword is lower-cased but not tokenized, so a keyword containing a space never
			// matches.
			return Tokenizer.Tokenize(question.ToLowerInvariant()).Any(w => w == keyword.ToLowerInvariant());
		}
	}
}
