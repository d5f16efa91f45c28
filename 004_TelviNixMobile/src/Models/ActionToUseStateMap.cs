/*
 * A row linking one action id to one use-state id.
 */
namespace TelviNix.Mobile.Models
{
    public class ActionToUseStateMap
    {
        public int Id { get; set; }
        public int ActionId { get; set; }
        public int UseStateId { get; set; }
    }
}
