/*
 * Tag whose identity string adds the LineItemOwnerFlagId (empty when null) to the base tag text,
 * so tags with different flags stay distinct.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Html;

public class AssetsByProductCodeTag : HtmlTemplateTag
{
    #region Properties

    public int? LineItemOwnerFlagId { get; }

    #endregion Properties

    #region Constructors

    public AssetsByProductCodeTag(int? lineItemOwnerFlagId)
    {
        this.LineItemOwnerFlagId = lineItemOwnerFlagId;
    }
    #endregion Constructors

    public override string ToString()
    {
        return base.ToString() + "LIOF:" + this.LineItemOwnerFlagId;
    }
}
