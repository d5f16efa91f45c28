/*
 * Collects voice-entry usage counts and a log of failed inputs. Counters change through the
 * Increment methods or the public setters. AddErrorInput appends to the error list without
 * touching any counter, so callers bump the matching error count themselves.
 */
using System.Collections.Generic;

namespace TelviNix.Mobile.Core.Services.VoiceEntry;

public class VoiceEntryMetrics
{
    public int FieldNameInputCount { get; set; } = 0;
    public int FieldValueInputCount { get; set; } = 0;
    
    public int FieldNameErrorCount { get; set; } = 0;
    
    public int FieldValueErrorCount { get; set; } = 0;

    public int CorrectionCommandCount { get; set; } = 0;
    public int ClearCommandCount { get; set; } = 0;
    
    /// <summary>
    /// The list reference cannot be replaced, but its contents can; entries keep insertion order
    /// and duplicates are kept.
    /// </summary>
    public List<ErrorInput> ErrorInputs { get; } = new List<ErrorInput>();

    public void IncrementFieldNameInputCount() => FieldNameInputCount++;
    public void IncrementFieldValueInputCount() => FieldValueInputCount++;
    
    public void IncrementFieldNameErrorCount() => FieldNameErrorCount++;

    public void IncrementFieldValueErrorCount() => FieldValueErrorCount++;

    public void IncrementCorrectionCommandCount() => CorrectionCommandCount++;
    public void IncrementClearCommandCount() => ClearCommandCount++;

    public void AddErrorInput(string originalInputText, string cleanedText, string screenName, string fieldName, ErrorInput.InputModes inputMode)
    {
        ErrorInputs.Add(new ErrorInput(originalInputText, cleanedText, screenName, fieldName, inputMode));
    }
        
    /// <summary>
    /// One failed input: the raw recognized text, its cleaned form, and the screen and field where
    /// it happened.
    /// </summary>
    public class ErrorInput
    {
        public ErrorInput(string originalInputText, string cleanedText, string screenName, string fieldName, InputModes inputMode)
        {
            OriginalInputText = originalInputText;
            CleanedText = cleanedText;
            ScreenName = screenName;
            FieldName = fieldName;
            InputMode = inputMode;
        }

        public string OriginalInputText { get; set; }
        public string CleanedText { get; set; }
        public string ScreenName { get; set; }
        public string FieldName { get; set; }

        public InputModes InputMode { get; set; }

        /// <summary>
        /// Tells whether the failure came from naming a field or giving its value, matching the
        /// FieldName and FieldValue counter pairs.
        /// </summary>
        public enum InputModes
        {
            FieldName, 
            FieldValue
        }
    }
}
