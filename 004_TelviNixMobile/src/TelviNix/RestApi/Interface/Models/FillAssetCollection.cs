/*
 * Splits a fill's assets into tagged and not-scanned lists, both started empty; DataMember orders
 * 0 and 1 put Tagged before NotScanned when serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TelviNix.RestApi.Interface.Models
{
    [DataContract]
	public class FillAssetCollection
	{
		public FillAssetCollection()
		{
			Tagged = new List<FillTaggedAsset>();
			NotScanned = new List<FillNotScannedAsset>();
		}

		[DataMember(Order = 0)]
		public List<FillTaggedAsset> Tagged { get; set; }

		[DataMember(Order = 1)]
		public List<FillNotScannedAsset> NotScanned { get; set; }
	}
}
