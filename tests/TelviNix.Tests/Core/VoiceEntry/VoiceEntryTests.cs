using System.Globalization;
using TelviNix.Mobile;
using TelviNix.Mobile.Core.Services.VoiceEntry;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Core.VoiceEntry;

/// <summary>
/// Voice entry: what the recognised speech becomes in a field, through the post-processor that
/// the factory gives for the field's validation type (an en-US device).
/// </summary>
[Collection(AppHostCollection.Name)]
public sealed class VoiceEntryTests : IDisposable
{
    private static readonly string[] Gases = { "Oxygen", "Nitrogen", "Argon", "Carbon dioxide" };

    private readonly CultureInfo culture = CultureInfo.CurrentCulture;
    private readonly CultureInfo uiCulture = CultureInfo.CurrentUICulture;

    public VoiceEntryTests(AppHost host)
    {
        host.Reset();
        host.Configure(new DeviceConfig());
        host.Reference(c => c.Insert(new VoiceEntryMappingTable { Id = 1, MappingType = (int)VoiceEntryMappingType.ListSelection, InputKey = "O two", MappedValue = "Oxygen" }));
        FieldValueVoiceEntryPostProcessorKnownValues.ClearCache();
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
    }

    public void Dispose()
    {
        CultureInfo.CurrentCulture = culture;
        CultureInfo.CurrentUICulture = uiCulture;
    }

    private static string Process(VoiceEntryFieldValidationTypes type, string spoken, params string[] choices) =>
        IoC.Resolve<IFieldValueVoiceEntryPostProcessorFactory>().GetProcessor(type).ProcessVoiceEntry(spoken, choices.ToList());

    private static string Date(int year, int month, int day) => new DateTime(year, month, day).ToString(CultureInfo.InvariantCulture);

    public static TheoryData<VoiceEntryFieldValidationTypes, string, string> SpokenValues => new()
    {
        { VoiceEntryFieldValidationTypes.Integer, "twenty five", "25" },
        { VoiceEntryFieldValidationTypes.Integer, "two point five", null },
        { VoiceEntryFieldValidationTypes.Decimal, "three point five", "3.5" },
        { VoiceEntryFieldValidationTypes.None, "AB 12 34^", "AB1234" },
        { VoiceEntryFieldValidationTypes.RawAlphaNumeric, "ab-12 cd", "ab12cd" },
        { VoiceEntryFieldValidationTypes.SerialNumber, "sn 12 o4", "SN1204" },
        { VoiceEntryFieldValidationTypes.Date, "March 5 2024", Date(2024, 3, 5) },
        { VoiceEntryFieldValidationTypes.DateMonthYear, "03:24", Date(2024, 3, 1) },
        { VoiceEntryFieldValidationTypes.DateMonthYear, "32024", Date(2024, 3, 1) },
        { VoiceEntryFieldValidationTypes.DateMonthYear, "2024", null },
        { VoiceEntryFieldValidationTypes.DateWeekYear, "12/2024", Date(2024, 3, 18) },
        { VoiceEntryFieldValidationTypes.DateWeekYear, "1 2026", Date(2025, 12, 29) },
        { VoiceEntryFieldValidationTypes.DateWeekYear, "1 2020", Date(2019, 12, 30) },
        { VoiceEntryFieldValidationTypes.DateWeekYear, "1/24", null },
    };

    [Theory]
    [MemberData(nameof(SpokenValues))]
    public void SpokenValue_BecomesTheFieldValueOfItsType(VoiceEntryFieldValidationTypes type, string spoken, string expected)
    {
        Assert.Equal(expected, Process(type, spoken));
    }

    [Theory]
    [InlineData("O two", "Oxygen")]
    [InlineData("zzz", "zzz")]
    [InlineData("Carbon", "Carbon dioxide")]
    public void SpokenChoice_IsTheClearlyBestKnownValue(string spoken, string expected)
    {
        Assert.Equal(expected, Process(VoiceEntryFieldValidationTypes.KnownValues, spoken, Gases));
    }

    [Fact]
    public void SpokenChoice_TooCloseToTwoValuesIsKeptAsSpoken()
    {
        Assert.Equal("Oxygen", Process(VoiceEntryFieldValidationTypes.KnownValues, "Oxygen", "Oxygen 40", "Oxygen 50"));
    }

    [Theory]
    [InlineData("serial numbr", "Serial Number")]
    [InlineData("qwerty", "qwerty")]
    public void SpokenFieldName_IsTheClosestFieldOrKeptWhenNoneIsClose(string spoken, string expected)
    {
        var fields = new List<string> { "Serial Number", "Lot Number", "Tag" };

        Assert.Equal(expected, new FieldNameVoiceEntryPostProcessorFuzzySharp().ProcessVoiceEntry(spoken, fields));
    }
}
