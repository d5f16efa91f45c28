/*
 * Tag for a custom info item, keyed by identifier and type. ItemId is set only when the identifier
 * parses as an integer, else it stays 0.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Html;

public class CustomInfoHtmlTemplateTag : HtmlTemplateTag
{
    #region Properties

    public string ItemIdentifier { get; }
    public int TypeId { get; }

    public int ItemId { get; set; }

    #endregion Properties

    #region Constructors

    public CustomInfoHtmlTemplateTag(string itemIdentifier, int typeId)
    {
        ItemIdentifier = itemIdentifier;
        TypeId = typeId;

        if (int.TryParse(itemIdentifier, out var itemId))
        {
            ItemId = itemId;
        }

        TagType = Thermal.TemplateTagTypes.CustomInfo;

    }
    #endregion Constructors

    /// <summary>
    /// Both identifier and type are in the identity string, so tags differing in either become
    /// separate mapping keys.
    /// </summary>
    public override string ToString()
    {
        return base.ToString() + "CI:" + ItemIdentifier + ":" + TypeId;
    }
}
