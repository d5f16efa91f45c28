/*
 * Turns six inputs into one DpyRequest. Build copies the config, order and receiver values into
 * the header and fills the sale header and totals with fixed values. It hands the transport block
 * to BuildDatosRemision and each line item to BuildDetalle. Nothing is checked here, so blank or
 * zero values reach the request as they are; DpyRequestValidator.Validate is the step meant to run
 * first. Every date goes through FormatDate, which fixes the dd/MM/yyyy HH:mm:ss layout to the
 * invariant culture, so the '/' and ':' separators do not follow the device culture. The class
 * keeps no fields, so calls share no state.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TelviNix.Mobile.Core.Services.Dpy.Inputs;

namespace TelviNix.Mobile.Core.Services.Dpy;

/// <summary>
/// Source of truth for the DPY payload shape.
///
/// Pure: assembles from inputs. Does NOT validate — run DpyRequestValidator first.
/// Holds the DPY constants and formatting rules.
/// </summary>
public static class DpyRequestFactory
{
    /// <summary>
    /// Maps the inputs field by field without checks. Most header values are fixed: every total is
    /// zero, the currency is PYG, Enviar is "y" and TipoProceso is "individual". Only the
    /// identification, receiver, transport and item data vary from call to call. The order of
    /// lineItems is kept in Detalle.
    /// </summary>
    public static DpyRequest Build(
        DeviceConfig config,
        Order order,
        Holder receiver,
        Truck truck,
        Driver driver,
        IReadOnlyList<LineItem> lineItems)
    {
        // The carrier profile is looked up once from the truck's carrier key. It supplies the
        // transport type and the carrier's legal name and RUC for the remission block.
        var carrier = CarrierProfile.ForKey(truck.Carrier);

        // Inside DatosRemision, two dates are derived from the order's emission time. DFecEm is
        // moved to 23:59:59 on the last day of that month, and DFinTras is emission plus four
        // hours. For example, an emission at 22:30 on the 31st of a 31-day month gives DIniTras at
        // 22:30 that day, DFinTras at 02:30 on the 1st of the next month, and DFecEm at 23:59:59
        // on the 31st. FechaIniTimb is copied as a string and not reformatted, which is why the
        // validator checks its layout.
        return new DpyRequest
        {
            // ---- Header ------------------------------------------------
            Id = 0,
            Tipo = 0,
            RucEmpresa = config.RucEmpresa,
            Timbrado = config.Timbrado,
            TipoDocElectronico = "7",
            NumeroComprobante = order.NumeroComprobante,
            FechaIniTimb = config.TimbradoStartDate,
            FechaHora = FormatDate(order.EmissionDateTime),
            MotivoEmision = "",

            // ---- Receptor ----------------------------------------------
            TipoReceptor = receiver.TipoReceptor,
            TipoContribuyenteReceptor = receiver.TipoContribuyenteReceptor,
            TipoDocumentoReceptor = receiver.TipoDocumentoReceptor,
            RucReceptor = receiver.Ruc,
            NombreRazonSocial = receiver.LegalName,
            NombreFantasiaReceptor = receiver.TradeName,
            CodigoPais = receiver.CountryCode,
            Direccion = receiver.Address,
            NumeroCasaReceptor = receiver.HouseNumber,
            CodigoDepartamentoReceptor = receiver.DepartmentCode,
            DepartamentoReceptor = receiver.DepartmentName,
            CodigoDistritoRecptor = receiver.DistrictCode,
            Distrito = receiver.DistrictName,
            CodigoCiudadReceptor = receiver.CityCode,
            DescripcionCiudadReceptor = receiver.CityName,
            Telefono = receiver.Phone,
            CelularReceptor = receiver.Mobile,
            CorreoElectronico = receiver.Email,
            CodigoCliente = receiver.CustomerCode,
            TipoOperacion = receiver.OperationType,

            // ---- Sale header (fixed) -----------------------------------
            TipoAnticipo = "",
            TipoTransaccion = "",
            CondicionVenta = "",
            EntregaInicial = 0,
            Cuotas = 0,
            Plazos = "",
            Moneda = "PYG",
            TipoCambio = 0,

            // ---- Totals (zero) -----------------------------------------
            TipoImpuestoAfectado = 0,
            Gravada10 = 0,
            Iva10 = 0,
            Gravada5 = 0,
            Iva5 = 0,
            Exento = 0,
            Total = 0,
            TotalRedondeo = 0,
            TotalDescuento = 0,
            DSubExe = 0,
            DSubExo = 0,
            DSub5 = 0,
            DSub10 = 0,
            DTotOpe = 0,
            DTotDescGlotem = 0,
            DPorcDescTotal = 0,

            // ---- Misc --------------------------------------------------
            Enviar = "y",
            TipoProceso = "individual",
            InfoInteresEmisor = "",
            InfoInteresFiscal = order.InfoInteresFiscal,

            // ---- Nested remision ---------------------------------------
            DatosRemision = BuildDatosRemision(order, truck, driver, carrier),
            Detalle = lineItems.Select(BuildDetalle).ToList()
        };
    }

    // ---- Nested mapping ---------------------------------------------------

    private static DpyDatosRemision BuildDatosRemision(Order order, Truck truck, Driver driver, CarrierProfile carrier) => new()
    {
        Id = 0,
        IMotEmiNr = (int) order.DispatchReason,
        IRespEmiNr = 1, // FIXED: emisor
        DFecEm = FormatDate(LastInstantOfMonth(order.EmissionDateTime)),
        ITipTrans = carrier.TransportType,
        IModTrans = 1, // FIXED: terrestre
        IRespFlete = 1, // FIXED: emisor
        CCondNeg = "DAP", // FIXED: deliver at place
        DNuManif = "",
        DNuDespImp = "",
        DIniTras = FormatDate(order.EmissionDateTime),
        DFinTras = FormatDate(order.EmissionDateTime.AddHours(4)),
        DTiVehTras = truck.Type,
        DMarVeh = truck.Brand,
        DTipIdenVeh = 2, // FIXED: matrícula (plate)
        DNroIdVeh = "",
        DNroMatVeh = truck.LicensePlate,
        DNroVuelo = "",
        INatTrans = 1, // FIXED: nacional
        DNomTrans = carrier.LegalName,
        DRucTrans = carrier.Ruc,
        ITipIdTrans = 0,
        DNumIdTrans = "",
        CNacTrans = "PRY", // FIXED: Paraguay
        DDomFisc = truck.FiscalAddress,
        DNumIdChof = driver.Cedula,
        DNomChof = driver.FullName,
        DDirChof = driver.Address,
        DKmR = 999 // FIXED
    };

    /// <summary>
    /// Each line item becomes one Detalle entry. Its Id, code, description, quantity and unit code
    /// are copied over, and AssetData goes into DInfItem. The other detail fields are fixed blanks
    /// or zero.
    /// </summary>
    private static DpyDetalle BuildDetalle(LineItem item) => new()
    {
        Id = item.Id,
        Tipo = 0,
        Codigo = item.Code,
        Descripcion = item.Description,
        Cantidad = item.Quantity,
        UnidadMedida = item.UomCode,
        DInfItem = item.AssetData,
        CdcAnticipo = "",
        DDncpG = "",
        DDncpE = ""
    };

    // ---- Formatting rules -------------------------------------------------

    /// <summary>DPY wire format: dd/MM/yyyy HH:mm:ss.</summary>
    private static string FormatDate(System.DateTime dt) =>
        dt.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

    /// <summary>"Remission emission date" is the last instant of the EmissionDate's month.</summary>
    private static System.DateTime LastInstantOfMonth(System.DateTime dt) => new(
        dt.Year,
        dt.Month,
        System.DateTime.DaysInMonth(dt.Year, dt.Month), 23, 59, 59);
}
