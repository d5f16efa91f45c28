/*
 * Holds the workflow configuration for one action: the type name that ActionFactory resolves and
 * instantiates, the MobileViews steps, free-form options and a subtype.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Infrastructure
{
    public class ActionConfig
    {
        public int ActionId { get; set; }
        
        /// <summary>
        /// Controller action string name
        /// </summary>
        public string ActionType { get; set; }
        public MobileViews[] Steps { get; set; }
        public Dictionary<string, object> Options { get; set; }
        public ActionSubType SubType { get; set; }
    }
}
