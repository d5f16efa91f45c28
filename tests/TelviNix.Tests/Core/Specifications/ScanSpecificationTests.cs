using TelviNix.Mobile;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Core.Specifications;

/// <summary>
/// What the app accepts when a value is scanned or typed: the specifications that the scan
/// screens get from ScannedItemSpecificationFactory, with the device config and reference data of
/// the test database.
/// </summary>
[Collection(AppHostCollection.Name)]
public class ScanSpecificationTests
{
    private readonly AppHost host;

    public ScanSpecificationTests(AppHost host)
    {
        this.host = host;
        host.Reset();
        host.Reference(c => c.InsertAll(new object[]
        {
            new TemporaryTagRangeTable { Id = 1, Prefix = "T", NumericLength = 4, LowerBoundary = 1, UpperBoundary = 100, TagType = (int)TemporaryTagType.TemporaryTagsForReturns },
            new TemporaryTagRangeTable { Id = 2, Prefix = "C", Suffix = "X", LowerBoundary = 100, UpperBoundary = 199, TagType = (int)TemporaryTagType.TemporaryTagsForCustomerOwned }
        }));
    }

    [Theory]
    [InlineData("AB1234", true, "1234")]
    [InlineData("1234567", true, "123456")]
    [InlineData("XY1234", false, "XY1234")]
    [InlineData("AB12345", false, "AB12345")]
    public void AssetTagScan_MustMatchATrackNumberPatternAndLosesItsPrefixAndCheckCharacter(string scan, bool accepted, string tagKept)
    {
        host.Configure(new DeviceConfig { TrackNumValidationPatterns = @"(AB)\d{4}||\d{6}[0-9A-Z]!" });
        var item = ScannedItem.FromHardwareScan(scan);

        var specification = IoC.Resolve<IScannedItemSpecificationFactory>().SpecificationFor(ScanItemType.Tag);

        Assert.Equal(accepted, specification.IsSatisfiedBy(item));
        Assert.Equal(tagKept, item.Tag.Value);
    }

    [Theory]
    [InlineData("LOT-A123", true)]
    [InlineData("A123", true)]
    [InlineData("A12", false)]
    [InlineData("", false)]
    public void LotNumberEntry_IsCheckedWithoutTheScanPrefix(string entry, bool accepted)
    {
        host.Configure(new DeviceConfig { LotNumberScanPrefix = "LOT-", LotNumberValidationPatterns = @"[A-Z]\d{3}" });

        Assert.Equal(accepted, IoC.Resolve<LotNumberEntryValidator>().ValidateEntry(entry));
    }

    [Fact]
    public void ScanScreen_WithAnUnsupportedCombinationOfValuesFailsLoudly()
    {
        var factory = IoC.Resolve<IScannedItemSpecificationFactory>();

        var error = Assert.Throws<ArgumentException>(() => factory.SpecificationFor(ScanItemType.Trip, ScanItemType.Rack));
        Assert.Contains("Trip,Rack", error.Message);
    }

    [Theory]
    [InlineData("", "anything", true)]
    [InlineData(@"A\d", "", false)]
    [InlineData(@"A\d||B\d", "B1", true)]
    [InlineData("A1", "XA12", false)]
    [InlineData("^A1$", "A1", true)]
    public void PatternMatching_AnyWholeValuePatternAcceptsAndNoPatternAcceptsAll(string patterns, string value, bool expected)
    {
        Assert.Equal(expected, PatternMatching.MatchesAnyPattern(patterns, value));
    }

    [Theory]
    [InlineData("T0042", TemporaryTagType.TemporaryTagsForReturns)]
    [InlineData("t0100", TemporaryTagType.TemporaryTagsForReturns)]
    [InlineData("C150X", TemporaryTagType.TemporaryTagsForCustomerOwned)]
    [InlineData("T042", null)]
    [InlineData("T0101", null)]
    [InlineData("C150", null)]
    [InlineData("AB123", null)]
    public void TemporaryTag_IsMatchedByPrefixSuffixLengthAndInclusiveBounds(string tag, TemporaryTagType? expected)
    {
        var result = (TemporaryTagValidationResult)IoC.Resolve<ITemporaryTagSpecification>()
            .IsSatisfiedBy(new TemporaryTagEntry { TagValue = tag });

        Assert.Equal(expected, result.MatchedTagType);
        Assert.Equal(expected.HasValue, result.IsValid);
    }

    public static TheoryData<string, string> FinalScans => new()
    {
        { "", LocalizableStrings.FinalScanRequiresCustomerOwnedTempTag },
        { "AB123", LocalizableStrings.FinalScanCannotBePermanentBarcode },
        { "T0042", LocalizableStrings.FinalScanCannotBeReturnOnlyTempTag },
        { "C150X", null },
    };

    [Theory]
    [MemberData(nameof(FinalScans))]
    public void CustomerOwnedAsset_FinalScanMustBeACustomerOwnedTemporaryTag(string scan, string error)
    {
        var specification = IoC.Resolve<IRequireCustomerOwnedTempTagSpecification>();

        Assert.Equal(error == null, specification.IsSatisfiedBy(scan));
        Assert.Equal(error, specification.ErrorMessage);
    }

    [Theory]
    [InlineData("", true)]
    [InlineData("C150X", true)]
    [InlineData("AB123", false)]
    public void TemporaryAssetRegistration_RejectsPermanentBarcodes(string scan, bool accepted)
    {
        var specification = IoC.Resolve<IRejectPermanentBarcodeSpecification>();

        Assert.Equal(accepted, specification.IsSatisfiedBy(scan));
        Assert.Equal(accepted ? null : LocalizableStrings.PermanentBarcodeNotAllowedForTemporaryAssetRegistration, specification.ErrorMessage);
    }

    [Fact]
    public void CompoundBarcode_SplitsIntoCustomerAndInvoice()
    {
        host.Configure(new DeviceConfig { CompoundBarcodePatterns = @"(?<customer>\d+)-(?<invoice>\d+)||Z\d" });
        var specification = IoC.Resolve<CompoundBarcodePatternValidationSpecification>();

        Assert.True(specification.IsSatisfiedBy(new CompoundPatternValidation { Value = "12-34", Pattern = "any" }));
        Assert.Contains(specification.Matches, m => m.Type == ScanItemType.CustomerIdForDelivery && m.Value == "12");
        Assert.Contains(specification.Matches, m => m.Type == ScanItemType.OrderNumber && m.Value == "34");
        Assert.False(specification.IsSatisfiedBy(new CompoundPatternValidation { Value = "12-34X", Pattern = "any" }));
    }

    public static TheoryData<string, AssetClass, string> TrackNumbers => new()
    {
        { "CYL00042", AssetClass.Any, null },
        { "cyl09999", AssetClass.Cylinder, null },
        { "CYL0042", AssetClass.Any, LocalizableStrings.InvalidTrackNumMessageForX0.Replace("{0}", "CYL0042") },
        { "CYL1X042", AssetClass.Any, LocalizableStrings.InvalidTrackNumMessageForX0.Replace("{0}", "CYL1X042") },
        { "", AssetClass.Any, LocalizableStrings.InvalidTrackNumMessageForX0.Replace("{0}", "") },
        { "BND00150", AssetClass.Cylinder, LocalizableStrings.WrongAssetClassErrorMessageX0X1X2
            .Replace("{0}", "BND00150").Replace("{1}", LocalizableStrings.AssetClassBundle).Replace("{2}", LocalizableStrings.AssetClassCylinder) },
        { "BND00190", AssetClass.Any, LocalizableStrings.AssetTagMatchesMultipleRangeRulesErrorMessageX0.Replace("{0}", "BND00190") },
    };

    [Theory]
    [MemberData(nameof(TrackNumbers))]
    public void RangedTrackNumber_MustFallInExactlyOneRangeOfTheRequiredClass(string tag, AssetClass requiredClass, string error)
    {
        host.Configure(new DeviceConfig { TrackNumRangeFormat = TrackNumRangeFormat.Standard });
        host.Reference(c => c.InsertAll(new object[]
        {
            new RangedTrackNumRuleTable { Id = 1, Prefix = "CYL", LowerBoundary = "1", UpperBoundary = "9999", TotalLength = 8, AppliesTo = (int)AssetClass.Cylinder },
            new RangedTrackNumRuleTable { Id = 2, Prefix = "BND", LowerBoundary = "100", UpperBoundary = "200", TotalLength = 8, AppliesTo = (int)AssetClass.Bundle },
            new RangedTrackNumRuleTable { Id = 3, Prefix = "BND0", LowerBoundary = "180", UpperBoundary = "199", AppliesTo = (int)AssetClass.Bundle }
        }));

        var (valid, message) = IoC.Resolve<IRangedTrackNumValidator>().Validate(tag, new RangedTrackNumConstraints { RequiredAssetClass = requiredClass });

        Assert.Equal(error == null, valid);
        Assert.Equal(error, message);
    }
}
