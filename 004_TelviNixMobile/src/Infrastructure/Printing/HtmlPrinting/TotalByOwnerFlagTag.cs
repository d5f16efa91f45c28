/*
 * Count tag limited to one owner flag, built by HtmlTemplateTag.TryParse from
 * "{countTag}-Owner-{id}", whose ToString adds the flag as an "ow:" section.
 */
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;

namespace TelviNix.Mobile.Infrastructure.Printing.HtmlPrinting;

public class TotalByOwnerFlagTag : HtmlTemplateTag
{
    public TotalByOwnerFlagTag(TemplateTagTypes tagType, int ownerFlagId)
    {
        TagType = tagType;
        OwnerFlagId = ownerFlagId;
    }

    public int OwnerFlagId { get; }

    public override string ToString()
    {
        return base.ToString() + $"|ow:{OwnerFlagId}";
    }
}
