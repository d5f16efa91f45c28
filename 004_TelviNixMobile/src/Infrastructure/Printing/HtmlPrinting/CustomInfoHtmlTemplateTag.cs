/*
 * A template tag for a custom-info value, identified by an item identifier and a type id.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.HtmlPrinting;

using ReceiptPrinting;

public class CustomInfoHtmlTemplateTag : HtmlTemplateTag
{
    #region Properties

    public string ItemIdentifier { get; }

    public int TypeId { get; }

    public int ItemId { get; set; }

    #endregion
    #region Construction
    public CustomInfoHtmlTemplateTag(string itemIdentifier, int typeId)
    {
        this.ItemIdentifier = itemIdentifier;
        this.TypeId = typeId;
        // A non-numeric identifier leaves ItemId at 0, e.g. "12" gives 12 but "abc" gives 0.
        if (int.TryParse(itemIdentifier, out int id))
        {
            ItemId = id;
        }
        TagType = TemplateTagTypes.CustomInfo;
    }

    #endregion
    /// <summary>
    /// GetTagMapping groups tags by this string, so tags that differ in identifier or type id get
    /// separate entries.
    /// </summary>
    public override string ToString()
    {
        return base.ToString() + "CI:" + this.ItemIdentifier + ":" + this.TypeId;
    }

}
