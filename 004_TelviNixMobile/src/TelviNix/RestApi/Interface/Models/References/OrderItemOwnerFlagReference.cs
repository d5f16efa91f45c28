namespace TelviNix.RestApi.Interface.Models.References
{
	public class OrderItemOwnerFlagReference
	{
		/// <summary>
		/// Transite Id of this owner flag.
		/// </summary>
		public int TId { get; set; }
	}
}
