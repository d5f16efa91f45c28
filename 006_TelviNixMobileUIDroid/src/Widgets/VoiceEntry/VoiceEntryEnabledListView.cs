using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;

namespace TelviNix.Mobile.UI.Droid.Widgets.VoiceEntry
{
    /// <summary>
    /// Voice entry enabled <see cref="ListView"/> widget.
    /// </summary>
    public class VoiceEntryEnabledListView : BaseVoiceEnabledFieldControl, IVoiceEntryEnabledValueControl
    {
        private readonly ListView listView;

        /// <summary>
        /// Default constructor for the class.
        /// </summary>
        /// <param name="listView">Native Android view for the control.</param>
        public VoiceEntryEnabledListView(ListView listView)
            : base(listView)
        {
            this.listView = listView;
        }

        /// <summary>
        /// Sets the value of the control.
        /// </summary>
        /// <param name="text">Value to set the field to.</param>
        /// <param name="validationType">Type of validation that was performed.</param>
        /// <returns>A <see cref="VoiceEntrySetValueResult"/> that indicates if the control value was able to be set.</returns>
        public VoiceEntrySetValueResult SetValue(string text, VoiceEntryFieldValidationTypes validationType)
        {
            // A missing adapter returns null and is reported as a failure. A non-null adapter of
            // another type makes this cast throw instead.
            var adapter = (StringAdapter)listView.Adapter;
            if (adapter == null)
            {
                return VoiceEntrySetValueResult.Failure(LocalizableStrings.VoiceEntryUnableToFindFieldError);
            }

            for (var index = 0; index < adapter.Count; index++)
            {
                // Matching ignores case under the current culture. The first matching entry wins,
                // so later duplicates are never selected.
                if (string.Equals(adapter[index], text, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    // Scroll, check, then click, so the row is shown and marked and any item-click
                    // listener runs as if the row were tapped.
                    listView.SetSelection(index);
                    listView.SetItemChecked(index, true);
                    listView.PerformItemClick(listView.GetChildAt(index - listView.FirstVisiblePosition), index, listView.GetItemIdAtPosition(index));

                    return VoiceEntrySetValueResult.Success();
                }
            }

            // When no entry matches, the spoken text goes into the error message.
            return VoiceEntrySetValueResult.Failure(LocalizableStrings.VoiceEntryErrorNoMatchingEntryX0.FormatUsing(text));
        }

        /// <summary>
        /// Gets a value that indicates if the field has an entry.
        /// </summary>
        public bool IsPopulated
        {
            get
            {
                var adapter = (StringAdapter)listView.Adapter;
                if (adapter == null)
                {
                    return false;
                }

                // Any checked row counts, whether it was chosen by voice or by touch. A missing
                // adapter counts as empty.
                for (var index = 0; index < adapter.Count; index++)
                {
                    if (listView.IsItemChecked(index))
                    {
                        return true;
                    }
                }

                return false;
            }
        }
    }
}
