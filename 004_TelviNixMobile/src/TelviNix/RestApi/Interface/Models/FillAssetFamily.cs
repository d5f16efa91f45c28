/*
 * An asset family given by TId and MId; the empty data contract namespace and member orders 0 and
 * 1 set its XML shape.
 */
using System.Runtime.Serialization;
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    [DataContract(Namespace = "")]
	public class FillAssetFamily : IResourceIdAlternatives
	{
		[DataMember(Order = 0)]
		public int TId { get; set; }
		[DataMember(Order = 1)]
		public string MId { get; set; }
	}
}
