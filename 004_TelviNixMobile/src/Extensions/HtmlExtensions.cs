using System;
using System.Text.RegularExpressions;

namespace TelviNix.Mobile.Extensions;

public static class HtmlExtensions
{
    /// <summary>
    /// Keeps the link text and drops the anchor markup, then turns br tags into line breaks.
    /// </summary>
    public static string? StripAnchorAndConvertBreakTags(this string? html)
    {
        if (html.DoesNotHaveValue())
        {
            return null;
        }
        // Matching is case-sensitive and '.' does not cross newlines, so such anchors are left in
        // place.
        var linkRegularExpression = @"<a\s[^>]*>(.*?)</a>";
        html = Regex.Replace(
            html,
            linkRegularExpression,
            match => match.Groups[1].Value);

        var breakTagRegularExpression = @"<br\s*/?>";
        html = Regex.Replace(html, breakTagRegularExpression, Environment.NewLine);

        return html;
    }
}
