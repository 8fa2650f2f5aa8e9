/*
 * Formats a list or other sequence as a bracketed, comma-separated string, such as "[1, 2, 3]" for
 * 1, 2, 3, rendering each item through String.Format; a null sequence gives "[]".
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Chime.Utils
{
	public static class ListExtensions
	{
		private const string EmptyList = "[]";

		public static string Stringify<T>(this List<T> list)
		{
			if (list == null)
			{
				return EmptyList;
			}

			var result = new StringBuilder("[");
			foreach (T item in list)
			{
				result = result.Append(String.Format("{0}, ", item));
			}
			// Each item adds ", ", so cutting two characters drops the last separator. An empty
			// sequence leaves just "[" (length 1), giving "[]".
			if (result.Length > 1)
			{
				result.Length -= 2;
			}
			return result + "]";
		}
		public static string Stringify<T>(this IEnumerable<T> list)
		{
			if (list == null)
			{
				return EmptyList;
			}

			var result = new StringBuilder("[");
			foreach (T item in list)
			{
				result = result.Append(String.Format("{0}, ", item));
			}
			if (result.Length > 1)
			{
				result.Length -= 2;
			}
			return result + "]";
		}
	}
}
