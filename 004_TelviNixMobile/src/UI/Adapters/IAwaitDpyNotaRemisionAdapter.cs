/*
 * View that previews the fields of a document before the user generates it. The controller fills
 * each preview string and controls whether generation is enabled and whether submission has
 * already happened. OnGenerate is the async action that the generate button runs.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IAwaitDpyNotaRemisionAdapter : IActionAdapter
{
    string Subtitle { set; }
    string Instructions { set; }
    string PreviewRucEmpresa { set; }
    string PreviewTimbrado { set; }
    string PreviewTimbradoStartDate { set; }
    string PreviewNumeroComprobante { set; }
    string PreviewInfoInteresFiscal { set; }
    string PreviewReceiverRuc { set; }
    string PreviewReceiverLegalName { set; }
    string PreviewReceiverTradeName { set; }
    string PreviewReceiverAddress { set; }
    string PreviewReceiverLocation { set; }
    string PreviewVehicleType { set; }
    string PreviewVehicleBrand { set; }
    string PreviewLicensePlate { set; }
    string PreviewCarrierName { set; }
    string PreviewCarrierFiscalAddress { set; }
    string PreviewDriverName { set; }
    string PreviewDriverCedula { set; }
    string PreviewLineItemsSummary { set; }
    /// <summary>
    /// IsGenerateEnabled and IsSubmitted are set separately, so the controller has to keep the two
    /// consistent itself.
    /// </summary>
    bool IsGenerateEnabled { set; }
    bool IsSubmitted { set; }
    Func<Task> OnGenerate { set; }
}
