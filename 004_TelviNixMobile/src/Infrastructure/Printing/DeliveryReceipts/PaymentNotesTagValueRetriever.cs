/*
 * Turns one template tag into the text printed for a delivery action: known tag types read from
 * the action's order, holder or control string, or build padding or the current time, and any
 * other tag prints its own TextToPrint.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts;

public class PaymentNotesTagValueRetriever
{
    public string GetTagValue(TemplateDetails templateDetails, ITemplateTag templateTag, DeliveryAction action)
    {
        // Any missing input yields an empty string instead of an exception.
        if (templateDetails == null || templateTag == null || action == null)
        {
            return string.Empty;
        }

        switch (templateTag.TagType)
        {
            case TemplateTagTypes.PaymentNotes:
                // Unlike the other cases, this returns null when the action has no order.
                return action.Order?.PaymentCollectionComments;
            case TemplateTagTypes.HolderName:
                return action.Holder != null ? action.Holder.Name : string.Empty;
            case TemplateTagTypes.HolderStr:
                return action.Holder != null ? action.Holder.MId : string.Empty;
            case TemplateTagTypes.Invoice:
                return action.ControlStr ?? string.Empty;
            case TemplateTagTypes.Space:
                var tag = templateTag as TemplateTag;
                if (tag != null)
                {
                    var size = tag.Size;
                    // A Size of 3 gives three spaces; zero or a negative size gives an empty
                    // string.
                    return size > 0 ? new string(' ', size) : string.Empty;
                }
                return string.Empty;
            case TemplateTagTypes.CurrentDate:
                var now = DateTime.Now;
                return now.ToShortDateString() + " " + now.ToShortTimeString();
        }

        return templateTag.TextToPrint;
    }
}
