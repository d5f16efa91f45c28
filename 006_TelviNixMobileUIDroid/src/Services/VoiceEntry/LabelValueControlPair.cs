/*
 * Binds the label control and the value control of one voice-entry field, together with its
 * validation type and a list of known spoken entries. KnownEntries is never null. A null argument
 * becomes an empty list, and a given list is copied, so later changes to the caller's list do not
 * reach this object.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Droid.Services.VoiceEntry
{
    public class LabelValueControlPair
    {
        public LabelValueControlPair(
            IVoiceEntryEnabledLabelControl labelControl, 
            IVoiceEntryEnabledValueControl valueControl, 
            VoiceEntryFieldValidationTypes fieldValidationType = VoiceEntryFieldValidationTypes.None, 
            List<string> knownEntries = null)
        {
            KnownEntries = knownEntries;
            LabelControl = labelControl;
            ValueControl = valueControl;
            FieldValidationType = fieldValidationType;
            KnownEntries = knownEntries == null ? new List<string>() : knownEntries.ToList();
        }

        public IVoiceEntryEnabledLabelControl LabelControl { get; set; }

        public IVoiceEntryEnabledValueControl ValueControl { get; set; }

        public VoiceEntryFieldValidationTypes FieldValidationType { get; }

        public List<string> KnownEntries { get; }

        public const string NoFieldLabel = "__NONE__";
    }
}
