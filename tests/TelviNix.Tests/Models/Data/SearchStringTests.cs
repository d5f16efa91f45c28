using TelviNix.Mobile.Data.Repositories;
using Xunit;

namespace TelviNix.Tests.Models.Data;

/// <summary>
/// The LIKE patterns behind every typed search: fuzzy (letters in order, gaps allowed) or per term,
/// with the wildcard and escape characters of the input taken literally.
/// </summary>
public class SearchStringTests
{
    [Theory]
    [InlineData("ab c", true, "%A%B%C%")]
    [InlineData("ab", false, "%a%b%")]
    [InlineData("5%", true, @"%5%\%%")]
    [InlineData(@"a\b", true, @"%A%\\%B%")]
    public void FuzzyPatternPutsAWildcardBetweenLetters(string input, bool upperCase, string expected)
    {
        Assert.Equal(expected, new SearchString(input).ToFuzzyMatchExpression(upperCase));
    }

    [Theory]
    [InlineData("oxy 200", "%OXY%|%200%")]
    [InlineData("50%", @"%50\%%")]
    public void TermPatternsMatchEachWordAnywhere(string input, string expected)
    {
        Assert.Equal(expected, string.Join("|", new SearchString(input).ToTermMatchList(true)));
    }
}
