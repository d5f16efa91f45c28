using System.Reflection;
using TelviNix.Mobile.Localization;
using Xunit;

namespace TelviNix.Tests.Models.Localization;

/// <summary>
/// Job: every screen, message and receipt shows its words from the app's string resources.
/// </summary>
public class LocalizableStringsTests
{
    private static readonly PropertyInfo[] Strings = typeof(LocalizableStrings)
        .GetProperties(BindingFlags.Public | BindingFlags.Static)
        .Where(p => p.PropertyType == typeof(string))
        .ToArray();

    [Fact]
    public void EveryStringTheAppNamesHasText()
    {
        var missing = Strings.Where(p => string.IsNullOrWhiteSpace((string)p.GetValue(null))).Select(p => p.Name);

        Assert.True(Strings.Length > 1000);
        Assert.Empty(missing);
    }
}
