/*
 * View contract for entering service item details, mostly write-only so a controller can push
 * text, flags, inputs and limits into it.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterServiceItemDetailsAdapter : ISecondaryWorkflowAdapter, IAdapter, ISupportContinue
    {
        string ItemName { set; }
        string ItemDescription { set; }
        /// <summary>
        /// ResolutionCode is the only readable member, exposing a searchable row component adapter.
        /// </summary>
        ISearchableRowComponentAdapter ResolutionCode { get; }
        bool ShowSerialNumber { set; }
        bool SerialNumberRequired { set; }
        Input<string> SerialNumber { set; }
        Func<Task> ScanSerialNumber { set; }
        int SerialNumberMaxLength { set; }
        string Comments { set; }
        Input<string> Notes { set; }
        bool NotesRequired { set; }
    }
}
