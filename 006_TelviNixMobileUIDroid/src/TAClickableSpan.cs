using Android.Text.Style;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Infrastructure;

/// <summary>
/// Span that routes a tapped link to the browser or the e-mail client, chosen by the URL's scheme.
/// </summary>
public class TAClickableSpan : ClickableSpan
{
    private string url;
    private readonly IAdapter adapter;
    public TAClickableSpan(IAdapter adapter, string url)
    {
        this.url = url;
        this.adapter = adapter;
    }

    public override void OnClick(View? widget)
    {
        // Handle the click event, open the URL, or navigate based on the URL scheme
        AndroidNavigationProvider androidNavigationProvider = new AndroidNavigationProvider();

        // URLs with any other scheme do nothing when tapped.
        if (url.StartsWith("http", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
        {
            // Open the URL in a browser
            androidNavigationProvider.OpenHyperlink(adapter, url);
        }
        else if (url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
        {
            // Open an email client
            androidNavigationProvider.OpenEmail(adapter, url);
        }
    }
    public static void ProcessClickableItem(string value, TextView textView, IAdapter adapter)
    {
        // Assuming the URL is stored in the `value` property in an HTML anchor format
        var htmlText = value ?? string.Empty;

        // Handle newline breaks by replacing "\n" with "<br>"
        htmlText = htmlText.Replace("\n", "<br>");

        // Process URLs to create clickable links
        var spannableText = new Android.Text.SpannableString(Android.Text.Html.FromHtml(htmlText, Android.Text.FromHtmlOptions.ModeLegacy));
        // Matches the HTML source, not the rendered text, to recover each href and its anchor
        // text.
        var regex = new System.Text.RegularExpressions.Regex("<a\\s+href=['\"]([^'\"]+)['\"][^>]*>(.*?)</a>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        var matches = regex.Matches(htmlText);
        foreach (var match in matches.Cast<System.Text.RegularExpressions.Match>())
        {
            var url = match.Groups[1].Value;
            var linkText = match.Groups[2].Value;

            var clickableSpan = new TAClickableSpan(adapter, url);
            // Span offsets are positions in the rendered text, so the search runs there. Only the
            // first occurrence of the anchor text gets the span.
            var start = spannableText.ToString().IndexOf(linkText);
            // Anchor text holding tags or entities does not appear verbatim in the rendered text,
            // so it stays unlinked.
            if (start < 0)
            {
                continue;
            }
            var end = start + linkText.Length;
            // Drop the URLSpan that the HTML conversion placed here, so that a tap reaches this span.
            foreach (var urlSpan in spannableText.GetSpans(start, end, Java.Lang.Class.FromType(typeof(URLSpan))) ?? Array.Empty<Java.Lang.Object>())
            {
                spannableText.RemoveSpan(urlSpan);
            }
            spannableText.SetSpan(clickableSpan, start, end, Android.Text.SpanTypes.ExclusiveExclusive);
        }

        textView.SetText(spannableText, TextView.BufferType.Spannable);
        // Without LinkMovementMethod, a TextView never sends taps to ClickableSpan.OnClick.
        textView.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
    }

}
