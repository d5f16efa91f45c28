/*
 * Refers to an action by its TId and name.
 */
namespace TelviNix.RestApi.Interface.Models.References
{
    public class ActionReference
    {
        public int TId { get; set; }

        public string Name { get; set; }
    }
}
