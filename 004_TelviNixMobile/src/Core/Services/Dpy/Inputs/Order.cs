namespace TelviNix.Mobile.Core.Services.Dpy.Inputs;

/// <summary>
/// The document data of a remission note: its printed number, issue time, dispatch reason and
/// fiscal interest note.
/// </summary>
public class Order
{
    public Order(string ventaId, DateTime fechaEmisionComprobante, DispatchReason dispatchReason, string infoInteresFiscal)
    {
        NumeroComprobante = ventaId;
        EmissionDateTime = fechaEmisionComprobante;
        DispatchReason = dispatchReason;
        InfoInteresFiscal = infoInteresFiscal;
    }

    public string NumeroComprobante { get; }

    public DateTime EmissionDateTime { get; }

    public DispatchReason DispatchReason { get; }

    public string InfoInteresFiscal { get; }
}
