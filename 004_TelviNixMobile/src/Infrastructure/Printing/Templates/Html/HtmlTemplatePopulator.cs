/*
 * Holds a helper that strips the double-brace delimiters from a tag string, so {{Total}} becomes
 * Total. Every occurrence is removed, not only the outer pair.
 */
using System;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using DynamicExpresso;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Html;

#region Helpers

public static class HtmlTemplatePopulator
{
    #region Methods

    public static string RemoveTagCode(string tag)
    {
        return tag.Replace("{{", string.Empty).Replace("}}", string.Empty);
    }
    #endregion Methods
}

#endregion Helpers
