/*
 * Pairs a dynamic form screen with its form component. The component renders a field list with
 * voice entry on or off, shows a warning, and accepts hardware scan values.
 */
using TelviNix.Mobile.UI.ViewModels;
using System.Collections.Generic;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDynamicFormAdapter: IActionAdapter, IVoiceEntrySupportedAdapter
    {   
        IDynamicFormComponentAdapter DynamicFormComponent { get; }

        string ViewTitle { set; }
    }

    public interface IDynamicFormComponentAdapter
    {
        void Render(IEnumerable<DynamicFormField> dynamicFormFields, bool isVoiceEntryEnabled);

        string WarningMessage { set; }

        /// <summary>
        /// Hardware scan results are handed to the component as raw strings.
        /// </summary>
        void HandleHardwareScan(string value);
    }
}
