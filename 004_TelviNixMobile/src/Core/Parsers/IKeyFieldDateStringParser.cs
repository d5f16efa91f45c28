/*
 * Contract for turning a key field's text value into an optional date.
 */
using System;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.Core.Parsers
{
    public interface IKeyFieldDateStringParser
    {
        DateTime? Parse(KeyField keyField);
    }
}
