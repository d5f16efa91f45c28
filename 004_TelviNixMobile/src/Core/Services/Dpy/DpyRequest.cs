/*
 * Defines the JSON body for one electronic document request: a header of issuer, receiver, sale
 * and totals fields, a nested transfer block and a list of line items. The classes hold no logic.
 * System.Text.Json maps each property to the name in its JsonPropertyName attribute, so the
 * attribute, not the C# name, fixes the wire format. Collection and nested members start non-null,
 * so an untouched request serializes them as empty lists or objects rather than null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace TelviNix.Mobile.Core.Services.Dpy;

/// <summary>
/// Top-level payload. With default serializer options, string properties left unset go out as null
/// and numeric ones as 0, so callers must fill every field the receiver needs.
/// </summary>
public class DpyRequest
{
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("tipo")]
    public int Tipo { get; set; }

    [JsonPropertyName("rucEmpresa")]
    public string RucEmpresa { get; set; }

    /// <summary>
    /// Timbrado is a long and is serialized as a JSON number, unlike identifiers such as
    /// RucEmpresa, which are strings.
    /// </summary>
    [JsonPropertyName("timbrado")]
    public long Timbrado { get; set; }

    [JsonPropertyName("tipoDocElectronico")]
    public string TipoDocElectronico { get; set; }

    /// <summary>
    /// Can take the dashed form produced by DpyCdc.NumeroComprobanteFrom, which is an empty string
    /// when the cdc is malformed.
    /// </summary>
    [JsonPropertyName("numeroComprobante")]
    public string NumeroComprobante { get; set; }

    /// <summary>
    /// Dates and timestamps are plain strings; no format is enforced here, so the caller supplies
    /// the text exactly as the receiver expects it.
    /// </summary>
    [JsonPropertyName("fechaIniTimb")]
    public string FechaIniTimb { get; set; }

    [JsonPropertyName("fechaHora")]
    public string FechaHora { get; set; }

    [JsonPropertyName("motivoEmision")]
    public string MotivoEmision { get; set; }

    [JsonPropertyName("tipoReceptor")]
    public string TipoReceptor { get; set; }

    [JsonPropertyName("tipoContribuyenteReceptor")]
    public string TipoContribuyenteReceptor { get; set; }

    [JsonPropertyName("tipoDocumentoReceptor")]
    public string TipoDocumentoReceptor { get; set; }

    [JsonPropertyName("rucReceptor")]
    public string RucReceptor { get; set; }

    [JsonPropertyName("nombreRazonSocial")]
    public string NombreRazonSocial { get; set; }

    [JsonPropertyName("nombreFantasiaReceptor")]
    public string NombreFantasiaReceptor { get; set; }

    [JsonPropertyName("codigoPais")]
    public string CodigoPais { get; set; }

    [JsonPropertyName("direccion")]
    public string Direccion { get; set; }

    [JsonPropertyName("numeroCasaReceptor")]
    public string NumeroCasaReceptor { get; set; }

    [JsonPropertyName("codigoDepartamentoReceptor")]
    public string CodigoDepartamentoReceptor { get; set; }

    [JsonPropertyName("departamentoReceptor")]
    public string DepartamentoReceptor { get; set; }

    [JsonPropertyName("codigoDistritoRecptor")]
    public string CodigoDistritoRecptor { get; set; }

    [JsonPropertyName("distrito")]
    public string Distrito { get; set; }

    [JsonPropertyName("codigoCiudadReceptor")]
    public string CodigoCiudadReceptor { get; set; }

    [JsonPropertyName("descripcionCiudadReceptor")]
    public string DescripcionCiudadReceptor { get; set; }

    [JsonPropertyName("telefono")]
    public string Telefono { get; set; }

    [JsonPropertyName("celularReceptor")]
    public string CelularReceptor { get; set; }

    [JsonPropertyName("correoElectronico")]
    public string CorreoElectronico { get; set; }

    [JsonPropertyName("codigoCliente")]
    public string CodigoCliente { get; set; }

    [JsonPropertyName("tipoOperacion")]
    public string TipoOperacion { get; set; }

    [JsonPropertyName("tipoAnticipo")]
    public string TipoAnticipo { get; set; }

    [JsonPropertyName("tipoTransaccion")]
    public string TipoTransaccion { get; set; }

    [JsonPropertyName("condicionVenta")]
    public string CondicionVenta { get; set; }

    /// <summary>
    /// Pagos, Documentos and DetalleCuotas are untyped lists; each element is serialized by its
    /// runtime type, and the empty initial lists produce [] rather than null.
    /// </summary>
    [JsonPropertyName("pagos")]
    public List<object> Pagos { get; set; } = new List<object>();

    [JsonPropertyName("documentos")]
    public List<object> Documentos { get; set; } = new List<object>();

    [JsonPropertyName("detalleCuotas")]
    public List<object> DetalleCuotas { get; set; } = new List<object>();

    /// <summary>
    /// Amounts use decimal, so values are carried without binary floating-point rounding; they
    /// serialize as JSON numbers.
    /// </summary>
    [JsonPropertyName("entregaInicial")]
    public decimal EntregaInicial { get; set; }

    [JsonPropertyName("cuotas")]
    public decimal Cuotas { get; set; }

    [JsonPropertyName("plazos")]
    public string Plazos { get; set; }

    [JsonPropertyName("moneda")]
    public string Moneda { get; set; }

    [JsonPropertyName("tipoCambio")]
    public decimal TipoCambio { get; set; }

    [JsonPropertyName("tipoImpuestoAfectado")]
    public decimal TipoImpuestoAfectado { get; set; }

    [JsonPropertyName("gravada10")]
    public decimal Gravada10 { get; set; }

    [JsonPropertyName("iva10")]
    public decimal Iva10 { get; set; }

    [JsonPropertyName("gravada5")]
    public decimal Gravada5 { get; set; }

    [JsonPropertyName("iva5")]
    public decimal Iva5 { get; set; }

    [JsonPropertyName("exento")]
    public decimal Exento { get; set; }

    [JsonPropertyName("total")]
    public decimal Total { get; set; }

    [JsonPropertyName("totalRedondeo")]
    public decimal TotalRedondeo { get; set; }

    [JsonPropertyName("totalDescuento")]
    public decimal TotalDescuento { get; set; }

    /// <summary>
    /// The d-prefixed subtotals sit beside the named totals above; nothing in this class keeps them
    /// consistent with each other or with Detalle, so the code that fills the request must.
    /// </summary>
    [JsonPropertyName("dSubExe")]
    public decimal DSubExe { get; set; }

    [JsonPropertyName("dSubExo")]
    public decimal DSubExo { get; set; }

    [JsonPropertyName("dSub5")]
    public decimal DSub5 { get; set; }

    [JsonPropertyName("dSub10")]
    public decimal DSub10 { get; set; }

    [JsonPropertyName("dTotOpe")]
    public decimal DTotOpe { get; set; }

    [JsonPropertyName("dTotDescGlotem")]
    public decimal DTotDescGlotem { get; set; }

    [JsonPropertyName("dPorcDescTotal")]
    public decimal DPorcDescTotal { get; set; }

    [JsonPropertyName("enviar")]
    public string Enviar { get; set; }

    [JsonPropertyName("tipoProceso")]
    public string TipoProceso { get; set; }

    [JsonPropertyName("infoInteresEmisor")]
    public string InfoInteresEmisor { get; set; }

    [JsonPropertyName("infoInteresFiscal")]
    public string InfoInteresFiscal { get; set; }

    /// <summary>
    /// Behaves like the other object lists: empty by default, with elements written by their
    /// runtime type.
    /// </summary>
    [JsonPropertyName("supermercado")]
    public List<object> Supermercado { get; set; } = new List<object>();

    /// <summary>
    /// Sucursal and Empresa are typed as object, and System.Text.Json writes such a property by its
    /// runtime type. The empty anonymous default therefore becomes {}, and an assigned object has
    /// its public properties written out.
    /// </summary>
    [JsonPropertyName("sucursal")]
    public object Sucursal { get; set; } = new { };

    [JsonPropertyName("empresa")]
    public object Empresa { get; set; } = new { };

    /// <summary>
    /// Initialized so the transfer block is present with its defaults by default, even for requests
    /// that set none of its fields.
    /// </summary>
    [JsonPropertyName("datosRemision")]
    public DpyDatosRemision DatosRemision { get; set; } = new DpyDatosRemision();

    /// <summary>
    /// Line items, empty by default; each DpyDetalle is written in list order.
    /// </summary>
    [JsonPropertyName("detalle")]
    public List<DpyDetalle> Detalle { get; set; } = new List<DpyDetalle>();
}

/// <summary>
/// Transfer data nested under datosRemision. Several members start with fixed defaults, and those
/// values are sent unless the caller overwrites them.
/// </summary>
public class DpyDatosRemision
{
    [JsonPropertyName("id")]
    public int Id { get; set; }

    /// <summary>
    /// Here and on other members the C# name differs in letter case from the JSON key. Only the
    /// attribute decides the key, so C# renames leave the payload unchanged, while attribute edits
    /// change it.
    /// </summary>
    [JsonPropertyName("iMotEmiNR")]
    public int IMotEmiNr { get; set; }
    
    /// <summary>
    /// Starts at 1 rather than 0, so a default-constructed block sends 1 here.
    /// </summary>
    [JsonPropertyName("iRespEmiNR")]
    public int IRespEmiNr { get; set; } = 1;
    
    [JsonPropertyName("dFecEm")]
    public string DFecEm { get; set; }

    [JsonPropertyName("iTipTrans")]
    public int ITipTrans { get; set; }

    [JsonPropertyName("dNuManif")]
    public string DNuManif { get; set; }

    [JsonPropertyName("dNuDespImp")]
    public string DNuDespImp { get; set; }

    [JsonPropertyName("dIniTras")]
    public string DIniTras { get; set; }

    [JsonPropertyName("dFinTras")]
    public string DFinTras { get; set; }

    [JsonPropertyName("dTiVehTras")]
    public string DTiVehTras { get; set; }

    [JsonPropertyName("dMarVeh")]
    public string DMarVeh { get; set; }

    [JsonPropertyName("dNroIDVeh")]
    public string DNroIdVeh { get; set; }

    [JsonPropertyName("dNroMatVeh")]
    public string DNroMatVeh { get; set; }

    [JsonPropertyName("dNroVuelo")]
    public string DNroVuelo { get; set; }

    [JsonPropertyName("dNomTrans")]
    public string DNomTrans { get; set; }

    [JsonPropertyName("dRucTrans")]
    public string DRucTrans { get; set; }

    /// <summary>
    /// Numeric codes such as ITipIdTrans are ints that default to 0, so an unset code is sent as 0,
    /// not omitted.
    /// </summary>
    [JsonPropertyName("iTipIDTrans")]
    public int ITipIdTrans { get; set; }
    
    [JsonPropertyName("dNumIDTrans")]
    public string DNumIdTrans { get; set; }

    [JsonPropertyName("dDomFisc")]
    public string DDomFisc { get; set; }

    [JsonPropertyName("dNumIDChof")]
    public string DNumIdChof { get; set; }

    [JsonPropertyName("dNomChof")]
    public string DNomChof { get; set; }

    [JsonPropertyName("dDirChof")]
    public string DDirChof { get; set; }

    /// <summary>
    /// IModTrans through DKmR all carry fixed defaults; a caller that needs other values must
    /// assign them after construction.
    /// </summary>
    [JsonPropertyName("iModTrans")]
    public int IModTrans { get; set; } = 1;

    [JsonPropertyName("iRespFlete")]
    public int IRespFlete { get; set; } = 1;

    [JsonPropertyName("cCondNeg")]
    public string CCondNeg { get; set; } = "DAP";

    [JsonPropertyName("dTipIdenVeh")]
    public int DTipIdenVeh { get; set; } = 2;

    [JsonPropertyName("iNatTrans")]
    public int INatTrans { get; set; } = 1;

    [JsonPropertyName("cNacTrans")]
    public string CNacTrans { get; set; } = "PRY";

    [JsonPropertyName("dKmR")]
    public int DKmR { get; set; } = 999;
}

/// <summary>
/// One line item. Quantity, prices, discounts and the gravado, iva and exento splits are separate
/// fields, and the class computes none of them, so the caller must keep Total and the splits in
/// agreement.
/// </summary>
public class DpyDetalle
{
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("tipo")]
    public int Tipo { get; set; }

    [JsonPropertyName("codigo")]
    public string Codigo { get; set; }

    [JsonPropertyName("descripcion")]
    public string Descripcion { get; set; }

    [JsonPropertyName("cantidad")]
    public decimal Cantidad { get; set; }

    [JsonPropertyName("unidadMedida")]
    public int UnidadMedida { get; set; }

    [JsonPropertyName("dInfItem")]
    public string DInfItem { get; set; }

    [JsonPropertyName("precioUnitario")]
    public decimal PrecioUnitario { get; set; }

    [JsonPropertyName("importeItems")]
    public decimal ImporteItems { get; set; }

    [JsonPropertyName("importeDescItems")]
    public decimal ImporteDescItems { get; set; }

    [JsonPropertyName("porcentajeDescuento")]
    public decimal PorcentajeDescuento { get; set; }

    [JsonPropertyName("totalDescuentoItems")]
    public decimal TotalDescuentoItems { get; set; }

    [JsonPropertyName("tasaImpuesto")]
    public decimal TasaImpuesto { get; set; }

    [JsonPropertyName("gravado10")]
    public decimal Gravado10 { get; set; }

    [JsonPropertyName("iva10")]
    public decimal Iva10 { get; set; }

    [JsonPropertyName("gravado5")]
    public decimal Gravado5 { get; set; }

    [JsonPropertyName("iva5")]
    public decimal Iva5 { get; set; }

    [JsonPropertyName("exento")]
    public decimal Exento { get; set; }

    [JsonPropertyName("total")]
    public decimal Total { get; set; }

    /// <summary>
    /// PrecioUnitario1 is a separate JSON key from precioUnitario; both are sent, and setting one
    /// does not set the other.
    /// </summary>
    [JsonPropertyName("precioUnitario1")]
    public decimal PrecioUnitario1 { get; set; }

    [JsonPropertyName("dDescGloItem")]
    public decimal DDescGloItem { get; set; }

    /// <summary>
    /// A plain string; DpyCdc's 44-digit check is not applied here, so any text is sent as given.
    /// </summary>
    [JsonPropertyName("cdcAnticipo")]
    public string CdcAnticipo { get; set; }

    [JsonPropertyName("totalAnticipoItems")]
    public decimal TotalAnticipoItems { get; set; }

    [JsonPropertyName("totalAnticipoGlobal")]
    public decimal TotalAnticipoGlobal { get; set; }

    [JsonPropertyName("dDncpG")]
    public string DDncpG { get; set; }
    [JsonPropertyName("dDncpE")]
    public string DDncpE { get; set; }
}
