namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// How a delivery lists the lines of its order: sorted or in matching order, all lines or asset
/// lines only, with or without order charges, and whether assets are matched by their display
/// product code.
/// </summary>
public sealed class GetLineItemsParameters
{
    private GetLineItemsParameters(bool sorted, bool assetsOnly, bool includeOrderCharges, bool useDisplayProductCode)
    {
        Sorted = sorted;
        AssetsOnly = assetsOnly;
        IncludeOrderCharges = includeOrderCharges;
        UseDisplayProductCode = useDisplayProductCode;
    }

    public bool Sorted { get; }

    public bool AssetsOnly { get; }

    public bool IncludeOrderCharges { get; }

    public bool UseDisplayProductCode { get; }

    /// <summary>
    /// Every line, order charges included, sorted by line number.
    /// </summary>
    public static readonly GetLineItemsParameters Default = new(true, false, true, false);

    public static readonly GetLineItemsParameters UnsortedAssetsOnly = new(false, true, false, false);

    public static readonly GetLineItemsParameters UnsortedWithoutCharges = new(false, false, false, false);

    public static readonly GetLineItemsParameters UnsortedAssetsOnlyWithDisplayProductCode = new(false, true, false, true);

    public static readonly GetLineItemsParameters SortedAssetsOnlyWithDisplayProductCode = new(true, true, false, true);
}
