namespace TelviNix.Mobile.Models.Constants;

/// <summary>
/// Sub-action ids that the code refers to by name.
/// </summary>
public static class SubActionId
{
    /// <summary>
    /// The sub-actions of the complaint reconciliation action that clear a complaint. The code holds
    /// no ids for them, so the list is empty until they are known.
    /// </summary>
    public static readonly int[] ClearComplaintSubActionIds = System.Array.Empty<int>();
}
