namespace TelviNix.Mobile.Core.Services.Dpy.Inputs;

/// <summary>
/// One detail line of a remission note, numbered from 1.
/// </summary>
public class LineItem
{
    public LineItem(int sequentialId, string productCode, string description, decimal quantity, int sifenUomCode, string assetDataString)
    {
        Id = sequentialId;
        Code = productCode;
        Description = description;
        Quantity = quantity;
        UomCode = sifenUomCode;
        AssetData = assetDataString;
    }

    public int Id { get; }

    public string Code { get; }

    public string Description { get; }

    public decimal Quantity { get; }

    /// <summary>
    /// The SIFEN unit of measure code.
    /// </summary>
    public int UomCode { get; }

    /// <summary>
    /// The shipped assets, as "Prop:..;Ser:..;CB:.." segments joined by '|'.
    /// </summary>
    public string AssetData { get; }
}
