/*
 * Checks three helpers: Encryptor round-trips text and returns non-Base64 input unchanged,
 * Stringify renders a list in brackets and null as an empty pair, and MultiKeyDictionary creates
 * inner dictionaries on first index.
 */
using System.Collections.Generic;
using Xunit;

namespace Chime.Utils.Tests
{
	public class HelperTests
	{
		[Fact]
		public void EncryptorRoundTripsAndKeepsTextThatIsNotBase64()
		{
#pragma warning disable CS0618
			Assert.Equal("queue secret", Encryptor.Decrypt(Encryptor.Encrypt("queue secret")));
			Assert.Equal("not base64!", Encryptor.Decrypt("not base64!"));
#pragma warning restore CS0618
		}

		[Fact]
		public void StringifyListsItems()
		{
			Assert.Equal("[1, 2]", new List<int> { 1, 2 }.Stringify());
			Assert.Equal("[]", ((List<int>)null).Stringify());
		}

		[Fact]
		public void MultiKeyDictionaryCreatesInnerDictionaries()
		{
			var dictionary = new MultiKeyDictionary<string, string, int>();
			dictionary["queue"]["alice"] = 1;
			dictionary["queue"]["bob"] = 2;
			dictionary["other"]["alice"] = 3;

			Assert.True(dictionary.ContainsKeys("queue", "bob"));
			Assert.False(dictionary.ContainsKeys("missing", "bob"));
			// Count is the number of outer keys (queue and other, so 2), while LeafCount sums the
			// inner entries (3).
			Assert.Equal(2, dictionary.Count);
			Assert.Equal(3, dictionary.LeafCount);
		}
	}
}
