using TelviNix.Mobile.DynamicForms;
using Xunit;

namespace TelviNix.Tests.Models.DynamicForms;

/// <summary>
/// The display conditions of configured forms and fields: comparisons of action data and earlier
/// form answers, joined with and/or, as DynamicFormExpressionMatchingService sets the engine up.
/// </summary>
public class ExpressionEvaluationEngineTests
{
    private static ExpressionEvaluationEngine Engine() =>
        new(new[] { "ActionId", "LocationId", "AssetTypeId", "AssetGroupId", "AssetCatId" }, new[] { "FormData" })
        {
            Evaluate = (name, argument) => name.ToLowerInvariant() switch
            {
                "actionid" => 12,
                "locationid" => 3,
                "formdata" => argument == "501" ? "Yes" : string.Empty,
                _ => 0
            }
        };

    [Theory]
    [InlineData("ActionId() = 12", true)]
    [InlineData("actionid() == '12'", true)]
    [InlineData("ActionId() != 12", false)]
    [InlineData("FormData(501) = 'yes'", true)]
    [InlineData("FormData(502) = ''", true)]
    [InlineData("ActionId() = 12 and LocationId() = 4", false)]
    [InlineData("ActionId() = 11 or LocationId() = 3", true)]
    [InlineData("ActionId() = 11 and LocationId() = 4 or FormData(501) = 'Yes'", true)]
    [InlineData("ActionId() = 12 and (LocationId() = 4 or FormData(501) = 'Yes')", true)]
    [InlineData("ActionId() = 12 and (LocationId() = 4 or AssetTypeId() = 1)", false)]
    [InlineData("'new york' = 'New York'", true)]
    [InlineData("ActionId = 12 and LocationId = 3", true)]
    public void ConditionIsEvaluatedAgainstTheActionAndAnswers(string expression, bool expected)
    {
        Assert.Equal(expected, Engine().IsSatisfied(expression));
    }

    [Theory]
    [InlineData("ActionId()")]
    [InlineData("ActionId() = 12 LocationId() = 3")]
    public void ConditionThatYieldsNoSingleAnswerIsRejected(string expression)
    {
        Assert.Throws<ArgumentException>(() => Engine().IsSatisfied(expression));
    }
}
