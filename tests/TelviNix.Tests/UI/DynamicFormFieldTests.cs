using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.ViewModels;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.UI;

/// <summary>
/// The validation messages of a text field of a dynamic form step (TextBoxFormField, as
/// DynamicFormField.Create makes it from the form's configuration).
/// </summary>
[Collection(AppHostCollection.Name)]
public class DynamicFormFieldTests
{
    private readonly AppHost app;

    public DynamicFormFieldTests(AppHost app)
    {
        this.app = app;
        app.SignedIn();
    }

    /// <summary>A required "Batch" field of digits, between 1 and 50.</summary>
    [Theory]
    [InlineData("", "required")]
    [InlineData("x1", "invalid")]
    [InlineData("75", "range")]
    [InlineData("12", null)]
    public void ATextFieldChecksRequiredThenPatternThenRange(string value, string failure)
    {
        var field = (TextBoxFormField)DynamicFormField.Create(new FormField
        {
            Id = 4, FieldName = "Batch",
            ConfigurationJson = """{"FormControlTypeId":0,"FieldLabel":"Batch","IsRequired":true,"ValidationPattern":"^\\d+$","MinValue":1,"MaxValue":50}"""
        });

        field.Value = value;

        var expected = failure switch
        {
            "required" => LocalizableStrings.DynamicFieldRequiredMessage.FormatUsing("Batch"),
            "invalid" => LocalizableStrings.DynamicFieldInvalidMessage.FormatUsing("Batch"),
            "range" => LocalizableStrings.DynamicFieldRangeMessage.FormatUsing("Batch", "1", "50"),
            _ => null
        };
        var result = field.Validate();
        Assert.Equal(failure == null, result.IsValid);
        Assert.Equal(expected, result.ErrorMessage);
    }
}
