/*
 * Identifies a sub-action by its TId alone.
 */
namespace TelviNix.RestApi.Interface.Models.References
{
	public class SubActionIdentity
	{
		public int TId { get; set; }
	}
}
