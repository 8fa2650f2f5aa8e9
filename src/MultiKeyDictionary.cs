using System;
using System.Collections.Generic;
using System.Linq;

namespace Chime.Utils
{
	/// <summary>
	/// Both levels are standard Dictionaries; LeafCount sums the inner counts. For example,
	/// {a:{x,y}, b:{z}} gives 3.
	/// </summary>
	[Serializable]
	public class MultiKeyDictionary<TK1, TK2, T> : Dictionary<TK1, Dictionary<TK2, T>>
	{
		/// <summary>
		/// Returns the value associated with the specified first key
		/// </summary>
		/// <param name="key">The key of the first value to get</param>
		/// <returns>A Dictionary containing the values associated with the second keys</returns>
		public new Dictionary<TK2, T> this[TK1 key]
		{
			// Reading a missing first key inserts and returns an empty inner dictionary, so
			// lookups grow the outer dictionary. A null key throws ArgumentNullException.
			get
			{
				if (key == null)
					throw new ArgumentNullException("key");
				if (!this.ContainsKey(key))
				{
					base.Add(key, new Dictionary<TK2, T>());
				}
				Dictionary<TK2, T> dictionary;
				TryGetValue(key, out dictionary);
				return dictionary;
			}
		}

		/// <summary>
		/// Returns whether the first and second key are in the dictionary
		/// </summary>
		/// <param name="first">The first key</param>
		/// <param name="second">The second key</param>
		/// <returns>True if the first and key are present in the dictionary</returns>
		public bool ContainsKeys(TK1 first, TK2 second)
		{
			// ContainsKey runs first so that this check never adds an empty entry through the
			// indexer.
			return this.ContainsKey(first) && this[first].ContainsKey(second);
		}

		/// <summary>
		/// Returns the count of all leaf objects
		/// </summary>
		/// <returns>Count of all leaf objects in the multi-key dictionary</returns>
		public int LeafCount
		{
			get { return this.Sum(kv => kv.Value.Count); }
		}
	}	
}
