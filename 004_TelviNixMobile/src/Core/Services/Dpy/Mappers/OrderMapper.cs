/*
 * Builds the Order input from a model order plus a caller-supplied voucher number, fiscal info and
 * emission time. Only the dispatch reason is derived from the order.
 */
using System;
using TelviNix.Mobile.Core.Services.Dpy.Inputs;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Services.Dpy.Mappers;

public static class OrderMapper
{
    public static Inputs.Order ToInput(TelviNix.Mobile.Models.Order order, string numeroComprobante, string infoInteresFiscal, DateTime emissionDateTime)
    {
        return new Inputs.Order(
            ventaId: numeroComprobante,
            fechaEmisionComprobante: emissionDateTime,
            dispatchReason: ResolveDispatchReason(order),
            infoInteresFiscal: infoInteresFiscal);
    }

    /// <summary>
    /// Only BranchTransfer documents map to BranchTransfer, and every other document type is
    /// treated as a sale.
    /// </summary>
    private static DispatchReason ResolveDispatchReason(TelviNix.Mobile.Models.Order order)
    {
        return order.DocumentType switch
        {
            DocumentTypes.BranchTransfer => DispatchReason.BranchTransfer,
            _ => DispatchReason.Sale
        };
    }
}
