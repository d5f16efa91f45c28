using TelviNix.Mobile;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Models.Data;

/// <summary>
/// Job: a scanned tag or typed serial number, scrubbed under the device settings, finds the asset
/// in the local live database.
/// </summary>
[Collection(AppHostCollection.Name)]
public class ScannedAssetLookupTests
{
    private readonly AppHost host;

    public ScannedAssetLookupTests(AppHost host)
    {
        this.host = host;
    }

    [Fact]
    public void ScannedTagUrlFindsTheLocalAssetWithItsVolumeAndContainerState()
    {
        host.Reset("""{"TagParamInUriTypeAssetTags":"tag"}""");
        host.Reference(c => c.Insert(new UnitOfMeasureTable { Id = 2, Code = "L", Name = "Litre", TypeId = 1 }));
        host.Live(c =>
        {
            c.Insert(new AssetTable { Id = 7, TrackNum = "A0B12", CrossRef = "SN1", ProductCodeId = 3, Status = (byte)AssetStatus.Lost, Volume = 50m, VolumeUnitOfMeasureId = 2, ExpDate = "2030-03-01" });
            c.Insert(new ContainerTable { Id = 1, AssetId = 7 });
        });
        var repository = IoC.Resolve<AssetRepository>();

        var asset = repository.GetByTrackNum("https://scan.invalid/a?tag=a ob-12".ScrubAsTagNumber());

        Assert.NotNull(asset);
        Assert.Equal(7, asset.Id);
        Assert.True(asset.IsContainer);
        Assert.Equal(AssetStatus.Lost, asset.Status);
        Assert.Equal(new DateTime(2030, 3, 1), asset.ExpDate);
        Assert.Equal(50m, asset.Volume.Value);
        Assert.Equal("L", asset.Volume.UnitOfMeasure.Code);
        Assert.Equal(7, repository.GetBySerialNumber(" sn1 ".ScrubAsSerialNumber()).Id);
        Assert.Null(repository.GetByTrackNum("A0B13".ScrubAsTagNumber()));
    }

    [Theory]
    [InlineData("{}", "ab o-12", "AB012")]
    [InlineData("""{"SkipConvertingOsToZeroesInTrackNum":true}""", "ab o-12", "ABO12")]
    [InlineData("""{"AdditionalCharactersAllowedInTrackNums":"-"}""", "ab o-12", "AB0-12")]
    [InlineData("""{"SkipUpperCasingTrackNums":true}""", "ab O-12", "ab012")]
    [InlineData("""{"TagParamInUriTypeAssetTags":"tag"}""", "https://scan.invalid/#/asset?tag=x9", "X9")]
    [InlineData("""{"TagParamInUriTypeAssetTags":"tag"}""", "https://scan.invalid/a?id=x9", "")]
    public void TagsAreScrubbedByTheDeviceSettings(string deviceConfigJson, string scanned, string expected)
    {
        host.Reset(deviceConfigJson);

        Assert.Equal(expected, scanned.ScrubAsTagNumber());
    }

    [Theory]
    [InlineData("[\"AssetNotes\"]", true)]
    [InlineData("[\"PastRetestDate\"]", false)]
    public void NoteOnTheScannedCylinderAlertsTheDriverWhenEnabled(string alertTypes, bool alerted)
    {
        host.Reset($$"""{"EnabledAssetAlertTypes":{{alertTypes}}}""");
        host.Live(c =>
        {
            c.Insert(new AssetNoteTable { AssetId = 7, TrackNum = "A1", CrossRef = "S1", Note = "Leaking valve" });
            c.Insert(new AssetNoteTable { AssetId = 8, TrackNum = "A2", CrossRef = "S2", Note = "Other" });
        });
        var notes = IoC.Resolve<AssetNoteRepository>();
        var settings = IoC.Resolve<IDeviceConfigManager>().Current;
        var scanned = new AssetEntry { Tag = new Tag { Value = "A1" }, SerialNumber = "S2" };
        scanned.Note = notes.GetAssetNote(scanned);

        Assert.Equal("Leaking valve", scanned.Note);
        Assert.Equal("Other", notes.GetAssetNote(new AssetEntry { AssetId = 8, Tag = new Tag { Value = "A1" } }));
        Assert.Equal(alerted, scanned.HasAlerts(settings));
        Assert.Equal(alerted ? "Leaking valve" : null, scanned.AllAlerts(settings).SingleOrDefault()?.AlertText);
    }

    [Fact]
    public void BulkTankAddedOnTheDeviceIsFoundWhenScannedAgain()
    {
        host.Reset();
        host.Reference(c => c.Insert(new UnitOfMeasureTable { Id = 2, Code = "L", TypeId = 1 }));
        host.Live(c =>
        {
            c.Insert(new AssetCategoryTable { Id = 1, Name = "Bulk" });
            c.Insert(new AssetGroupTable { Id = 1, Name = "Oxygen", AssetCategoryId = 1 });
            c.Insert(new AssetTypeTable { Id = 1, Name = "Tank", AssetGroupId = 1, IsBulkTank = true });
            c.Insert(new ProductCodeTable { Id = 12, Name = "BULKOX", Description = "Bulk oxygen", AssetTypeId = 1 });
            c.Insert(new BulkTanksTable { Id = 1, AssetId = 50, TrackNum = "BT1", CrossRef = "BS1", MaxCapacity = 500, HolderStr = "ACME", ProductCodeId = 12 });
        });
        var tanks = IoC.Resolve<BulkTanksRepository>();
        IoC.Resolve<NewBulkTanksRepository>().Insert(new BulkTank
        {
            TrackNum = "BT2", CrossRef = "BS2", HolderStr = "ACME", MaxCapacity = 900,
            MaxCapacityUnitOfMeasure = new UnitOfMeasure { Id = 2 }, ProductCode = IoC.Resolve<ProductCodeRepository>().Get(12)
        });

        var added = tanks.GetByTrackNum("BT2");

        Assert.Equal(900, added.MaxCapacity);
        Assert.Equal("L", added.MaxCapacityUnitOfMeasure.Code);
        Assert.True(added.ProductCode.IsBulkTank);
        Assert.False(added.IsKnownAsset);
        Assert.Equal("BT2", tanks.GetBySerialNumber("BS2").TrackNum);
        Assert.True(tanks.GetByTrackNum("BT1").IsKnownAsset);
        Assert.Null(tanks.GetByTrackNum("BT3"));
    }

    [Fact]
    public void ContainerChildrenAreReadThroughTheContainerLinks()
    {
        host.Reset();
        host.Live(c =>
        {
            c.Insert(new AssetTable { Id = 1, TrackNum = "P1", ProductCodeId = 3 });
            c.Insert(new AssetTable { Id = 2, TrackNum = "C2", ProductCodeId = 3 });
            c.Insert(new AssetTable { Id = 3, TrackNum = "C3", ProductCodeId = 3 });
            c.Insert(new ContainerTable { Id = 10, AssetId = 1 });
            c.Insert(new ContainerAssetTable { Id = 1, ContainerId = 10, AssetId = 2 });
            c.Insert(new ContainerAssetTable { Id = 2, ContainerId = 11, AssetId = 3 });
        });

        var children = IoC.Resolve<AssetRepository>().GetContainerChildAssets(10);

        var child = Assert.Single(children);
        Assert.Equal(2, child.Id);
        Assert.Equal("C2", child.TrackNum);
        Assert.False(child.IsContainer);
    }
}
