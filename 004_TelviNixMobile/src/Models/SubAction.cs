using System.Collections.Generic;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A step that can be chosen within an action. ValidUseStates lists the use states it is
    /// limited to; empty means any.
    /// </summary>
    public class SubAction
    {
        public int Id { get; set; }
        public int ActionId { get; set; }
        public string Name { get; set; }
        public int SortOrder { get; set; }
        public bool LimitToSingleAsset { get; set; }
        public SubActionGroup SubActionGroup { get; set; }
        public List<int> ValidUseStates { get; set; } = new List<int>();
    }
}
