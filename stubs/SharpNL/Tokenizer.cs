// Stands in for the SharpNL package, which is not served here. Instead of a trained
// maximum-entropy model, the model stream holds one regular expression that matches
// one token, and the tokenizer returns the matches of the text in order.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SharpNL.Tokenize
{
	public class TokenizerModel
	{
		public TokenizerModel(Stream inputStream)
		{
			using (var reader = new StreamReader(inputStream))
			{
				this.TokenPattern = new Regex(reader.ReadToEnd().Trim());
			}
		}

		internal Regex TokenPattern { get; private set; }
	}

	public class TokenizerME
	{
		private readonly TokenizerModel _model;

		public TokenizerME(TokenizerModel model)
		{
			this._model = model;
		}

		public string[] Tokenize(string value)
		{
			return this._model.TokenPattern.Matches(value).Cast<Match>().Select(m => m.Value).ToArray();
		}
	}
}
