using TelviNix.Mobile;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Printing.Documents.LotLabels;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// Printing lot, asset family and rack labels on the label printer (LotLabelsPrintJobFactory,
/// LotLabelTemplate, LabelTemplateDocumentPopulator).
/// </summary>
[Collection(AppHostCollection.Name)]
public class LotLabelTests(AppHost host)
{
    private const string LotLabel = "^XA^FD{ProductCodeDescriptionLine1}|{ProductCodeDescriptionLine2}^FS^FD{LotNumberWithLabel}^FS^FD{Counter}^FS^FD{ExpirationDateWithLabel}^FS^FD{CustomRecordData|7|Batch note}^FS^XZ";

    private static readonly LotLabelData Data = new()
    {
        ProductCodeName = "OX300", ProductDescription = "Oxygen compressed gas cylinder", LotNumber = "L-100",
        ProductionDate = new DateTime(2024, 3, 5), ExpirationDate = new DateTime(2027, 3, 5), Volume = 300m, VolumeUnitOfMeasure = "cf"
    };

    private LotLabelsPrintJobFactory Factory(string lotLabel = LotLabel)
    {
        host.Reset(new DeviceConfig
        {
            LotLabelZPL = lotLabel, LabelDateFormat = "yyyy-MM-dd", RackLabelZPL = "^XA^FD{RackWithLabel}^FS^XZ",
            AssetFamilyLabelZPL = "^XA^FD{AssetFamilyDescriptionLine1}^FS^XZ"
        });
        return new LotLabelsPrintJobFactory();
    }

    private static PrintLotLabelsAction Action(PrintableLot lot, params PrintableLabelQuantity[] quantities) =>
        new(new MobileAction { TId = 70 }, new ActionConfig { Steps = [] }, null, new NoOpGeolocationService())
        {
            SelectedLot = lot, PrintableLabelQuantities = quantities.ToList()
        };

    [Fact]
    public void Lot_labels_print_once_per_label_with_their_counter_then_reprints_then_the_rack_label()
    {
        var factory = Factory();
        var action = Action(new PrintableLot { LotNumber = "L-100", Rack = new Rack { Name = "R1" } },
            new PrintableLabelQuantity { LabelType = LotLabelType.Lot, LabelData = Data, PrintQuantity = 2, ReprintQuantity = 1 },
            new PrintableLabelQuantity { LabelType = LotLabelType.Rack, LabelData = Data, PrintQuantity = 1 });

        var labels = factory.CreateLotLabelPrintJobsFor(action).Select(j => j.StringData).ToList();

        Assert.Equal(4, labels.Count);
        Assert.Equal("^XA^FDOxygen compressed|gas cylinder^FS^FDLot: L-100^FS^FD1 of 2^FS^FDExp: 2027-03-05^FS^FD^FS^XZ", labels[0]);
        Assert.Contains("^FD2 of 2^FS", labels[1]);
        Assert.Contains("^FD1 of 1^FS", labels[2]);
        Assert.Equal("^XA^FDRack: R1^FS^XZ", labels[3]);
    }

    [Fact]
    public void An_asset_family_label_needs_a_family_description()
    {
        var factory = Factory();
        var quantity = new PrintableLabelQuantity { LabelType = LotLabelType.AssetFamily, LabelData = Data, PrintQuantity = 2 };

        Assert.Empty(factory.CreateLotLabelPrintJobsFor(Action(new PrintableLot { AssetFamily = new AssetFamily { Id = 4 } }, quantity)));
        Assert.Equal(new[] { "^XA^FDLiquid oxygen^FS^XZ", "^XA^FDLiquid oxygen^FS^XZ" },
            factory.CreateLotLabelPrintJobsFor(Action(new PrintableLot { AssetFamily = new AssetFamily { Id = 4, Description = "Liquid oxygen" } }, quantity))
                .Select(j => j.StringData));
    }

    [Fact]
    public void A_fill_prints_one_label_per_asset_with_the_fills_own_data_and_the_asset_familys_template()
    {
        var factory = Factory();
        host.Reference(c => c.Insert(new CustomInfoTable { Id = 1, ItemId = 4, TypeId = CustomInfo.KnownTypes.LotLabelZplOverride, Value = "{SerialNumber} {UserName} {CustomRecordData|7}" }));
        var fill = new LotLabelFillRecordDetails
        {
            AssetFamilyId = 4, FillRecordUserName = "ann", LotNumber = "L-9", CustomFillData = { [7] = "B-12" },
            Products = { new LotLabelProductDetails { Assets = { new LotLabelAssetDetails { SerialNumber = "S1" }, new LotLabelAssetDetails { SerialNumber = "S2" } } } }
        };

        Assert.Equal(new[] { "S1 ann B-12", "S2 ann B-12" }, factory.CreateLotLabelPrintJobsFor(fill).Select(j => j.StringData));
    }

    [Theory]
    [InlineData("Oxygen", "Oxygen", "")]
    [InlineData("Nitrogen compressed gas cylinder", "Nitrogen compressed", "gas cylinder")]
    [InlineData("Dinitrogenmonoxides gas", "", "Dinitrogenmonoxides gas")]
    public void A_product_description_is_split_over_two_label_lines_of_under_twenty_characters(string description, string line1, string line2)
    {
        var labels = Factory("{ProductCodeDescriptionLine1}|{ProductCodeDescriptionLine2}").CreateLotLabelPrintJobsFor(
            Action(new PrintableLot(), new PrintableLabelQuantity { LabelType = LotLabelType.Lot, PrintQuantity = 1, LabelData = new LotLabelData { ProductDescription = description } }));

        Assert.Equal($"{line1}|{line2}", Assert.Single(labels).StringData);
    }

    [Fact]
    public void An_expiration_past_the_servers_largest_date_prints_as_not_applicable()
    {
        var labels = Factory("{ExpirationDate}").CreateLotLabelPrintJobsFor(
            Action(new PrintableLot(), new PrintableLabelQuantity { LabelType = LotLabelType.Lot, PrintQuantity = 1, LabelData = new LotLabelData { ExpirationDate = DateTime.MaxValue } }));

        Assert.Equal("Not applicable", Assert.Single(labels).StringData);
    }
}
