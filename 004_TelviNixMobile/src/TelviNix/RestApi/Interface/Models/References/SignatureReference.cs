/*
 * Refers to a signature by its TId and name.
 */
namespace TelviNix.RestApi.Interface.Models.References
{
	public class SignatureReference
	{
		public int TId { get; set; }

        public string Name { get; set; }
	}
}
