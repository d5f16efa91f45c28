using TelviNix.Mobile.Core.Services.Dpy;
using TelviNix.Mobile.Core.Services.Dpy.Inputs;
using TelviNix.Mobile.Localization;
using Xunit;

namespace TelviNix.Tests.Core.Services;

/// <summary>
/// The electronic delivery note (DPY nota de remisión) that a delivery sends: its inputs are
/// checked first, then the request is built in the DPY wire format.
/// </summary>
public class DpyDeliveryNoteTests
{
    private static readonly TelviNix.Mobile.Core.Services.Dpy.Inputs.DeviceConfig Company = new("80000001-1", 12345678, "01/01/2024 00:00:00");
    private static readonly Order Sale = new("001-001-0000042", new DateTime(2024, 3, 5, 14, 30, 0), DispatchReason.Sale, "Entrega de cilindros");
    private static readonly Holder Customer = new("80000002-2", "Cliente SA", "Cliente", "Av. Uno", "123", "1", "Capital", "1", "Asunción",
        "1", "Asunción", "021000", "0981000", "a@b.py", "C42", "1", "2", "1", "PRY", "2");
    private static readonly Truck Van = new("Camión", "Volvo", "ABC123", "Ruta 2", CarrierKey.Draravo);
    private static readonly Driver Juan = new("1234567", "Juan Pérez", "Calle 3");
    private static readonly LineItem[] Items = { new(1, "OX40", "Oxígeno 40L", 2, 77, "Tags: A1, A2") };

    [Fact]
    public void DeliveryNote_IsBuiltInTheDpyFormat()
    {
        Assert.True(DpyRequestValidator.Validate(Company, Sale, Customer, Van, Juan, Items).IsValid);

        var request = DpyRequestFactory.Build(Company, Sale, Customer, Van, Juan, Items);

        Assert.Equal("05/03/2024 14:30:00", request.FechaHora);
        Assert.Equal("31/03/2024 23:59:59", request.DatosRemision.DFecEm);
        Assert.Equal("05/03/2024 18:30:00", request.DatosRemision.DFinTras);
        Assert.Equal((int)DispatchReason.Sale, request.DatosRemision.IMotEmiNr);
        Assert.Equal("80038118-1", request.DatosRemision.DRucTrans);
        Assert.Equal(("80000002-2", "001-001-0000042"), (request.RucReceptor, request.NumeroComprobante));
        var line = Assert.Single(request.Detalle);
        Assert.Equal(("OX40", 2m, 77), (line.Codigo, line.Cantidad, line.UnidadMedida));
    }

    [Fact]
    public void DeliveryNote_WithNothingFilledInListsEveryMissingFieldAtOnce()
    {
        var blankHolder = new Holder(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);

        var result = DpyRequestValidator.Validate(new("", 0, null), new("", default, DispatchReason.Sale, " "), blankHolder,
            new(null, null, null, null, CarrierKey.Nsa), new(null, null, null), Array.Empty<LineItem>());

        Assert.False(result.IsValid);
        Assert.Equal(3 + 2 + 15 + 4 + 3 + 1, result.MissingFields.Count);
    }

    public static TheoryData<TelviNix.Mobile.Core.Services.Dpy.Inputs.DeviceConfig, LineItem, string> WrongValues => new()
    {
        { new("80000001-1", 12345678, "2024-01-01"), Items[0], LocalizableStrings.DpyMovilFieldStampStartDate },
        { Company, new(3, "OX40", "Oxígeno", 0, 77, ""), LocalizableStrings.DpyMovilFieldLineItemQuantityX0.Replace("{0}", "3") },
        { Company, new(4, "OX40", "Oxígeno", 1, 0, ""), LocalizableStrings.DpyMovilFieldLineItemUomCodeX0.Replace("{0}", "4") },
    };

    [Theory]
    [MemberData(nameof(WrongValues))]
    public void DeliveryNote_RejectsAStampDateOutOfFormatAndNonPositiveQuantities(TelviNix.Mobile.Core.Services.Dpy.Inputs.DeviceConfig company, LineItem item, string field)
    {
        var result = DpyRequestValidator.Validate(company, Sale, Customer, Van, Juan, new[] { item });

        Assert.Equal(field, Assert.Single(result.MissingFields).Field);
    }
}
