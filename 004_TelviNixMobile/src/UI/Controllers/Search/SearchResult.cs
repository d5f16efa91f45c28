/*
 * Holds one search outcome: the item list, a Count set independently of it, and a Suppressed flag.
 */
using System.Collections.Generic;

namespace TelviNix.Mobile.UI.Controllers.Search
{
	public class SearchResult
	{
		public int Count { get; set; }

		public List<object> Items { get; set; }

		public bool Suppressed { get; set; }
	}
}
