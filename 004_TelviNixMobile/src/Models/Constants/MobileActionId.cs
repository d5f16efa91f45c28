namespace TelviNix.Mobile.Models.Constants;

/// <summary>
/// Mobile action ids that the code refers to by name.
/// </summary>
public static class MobileActionId
{
    /// <summary>
    /// The delivery action; completed deliveries are the records of this action.
    /// </summary>
    public const int DeliverHardGoodsAction = 6;

    public const int FullComplaint = 118;

    public const int EmptyComplaint = 128;

    /// <summary>
    /// Actions configured on the server share one workflow configuration, stored under this id.
    /// </summary>
    public const int GenericActionRangeStart = 50000;

    /// <summary>
    /// Actions whose record stops the asset until the complaint is cleared.
    /// </summary>
    public static readonly int[] StoppedActionIds = { FullComplaint, EmptyComplaint };

    public static bool IsGenericActionRange(int actionId) => actionId >= GenericActionRangeStart;
}
