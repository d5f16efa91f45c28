/*
 * Parses a key field's text value as a date through the invariant-culture extension method.
 */
using System;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.Core.Parsers
{
    public class KeyFieldDateStringParser : IKeyFieldDateStringParser
    {
        public DateTime? Parse(KeyField keyField)
        {
            return keyField.Value.ParseAsInvariantDateTime();
        }
    }
}
