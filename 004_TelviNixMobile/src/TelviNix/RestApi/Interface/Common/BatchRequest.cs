/*
 * Generic batch of items; the constructor starts Items as an empty list, not null.
 */
using System.Collections.Generic;

namespace TelviNix.RestApi.Interface.Common
{
    public class BatchRequest<TItem> : IBatchRequest
    {
        public BatchRequest()
		{
			Items = new List<TItem>();
		}

		public List<TItem> Items { get; set; }
    }
}
