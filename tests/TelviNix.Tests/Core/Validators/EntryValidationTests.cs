using System.Globalization;
using TelviNix.Mobile;
using TelviNix.Mobile.Core.Registries;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Core.Validators;

/// <summary>
/// How typed values of an asset's custom info (and dates in general) are checked before they are
/// kept.
/// </summary>
[Collection(AppHostCollection.Name)]
public class EntryValidationTests
{
    private static readonly string Tomorrow = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

    private readonly AppHost host;

    public EntryValidationTests(AppHost host)
    {
        this.host = host;
        host.Reset();
        host.Configure(new DeviceConfig { DefaultKeyFieldMinimumDate = new DateTime(2000, 1, 1) });
    }

    public static TheoryData<DataType, string, string> CustomInfoValues => new()
    {
        { DataType.Date, "2001-02-03", null },
        { DataType.DateOnly, "2000-01-01", null },
        { DataType.Date, "1999-12-31", LocalizableStrings.DateMustBeOnOrAfter.Replace("{0}", new DateTime(2000, 1, 1).ToShortDateString()) },
        { DataType.Date, Tomorrow, LocalizableStrings.DateCannotBeInFuture },
        { DataType.Date, "not a date", LocalizableStrings.InvalidDate },
        { DataType.Date, "", LocalizableStrings.InvalidDate },
        { DataType.String, "", LocalizableStrings.DynamicFieldRequiredMessage.Replace("{0}", "Valve") },
        { DataType.Integer, "12", null },
    };

    [Theory]
    [MemberData(nameof(CustomInfoValues))]
    public void CustomAssetInfoValue_IsCheckedByTheValidatorsRegisteredForItsType(DataType type, string value, string error)
    {
        var infoType = new CustomAssetInfoType { Id = 5, Name = "Valve", DataType = type };

        var results = IoC.Resolve<ICustomAssetInfoFieldValidatorRegistry>().GetValidatorsFor(infoType)
            .Select(v => v.Validate(infoType, value)).ToList();

        Assert.Single(results);
        Assert.Equal(error, results[0].ErrorMessage);
        Assert.Equal(error == null, results[0].IsValid);
    }

    public static TheoryData<DateTime?, bool, string> Dates => new()
    {
        { null, false, LocalizableStrings.DateRequiredMessage },
        { null, true, null },
        { new DateTime(2024, 1, 1), false, null },
        { new DateTime(2024, 12, 31, 23, 0, 0), false, null },
        { new DateTime(2023, 12, 31), false, LocalizableStrings.DateEntryGreaterThanMessage },
        { new DateTime(2025, 1, 1), false, LocalizableStrings.DateEntryLessThanMessage },
    };

    [Theory]
    [MemberData(nameof(Dates))]
    public void DateRange_IncludesBothBoundsAndAcceptsNoDateOnlyWhenOptional(DateTime? date, bool optional, string errorFormat)
    {
        var validator = new DateRangeValidator(new DateTime(2024, 1, 1), new DateTime(2024, 12, 31, 23, 59, 59), optional);

        var result = validator.Validate(date);

        Assert.Equal(errorFormat == null, result.IsValid);
        Assert.StartsWith(errorFormat?.Split('{')[0] ?? string.Empty, result.ErrorMessage ?? string.Empty);
    }
}
