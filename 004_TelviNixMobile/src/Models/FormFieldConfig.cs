using System.Collections.Generic;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// The JSON configuration of one dynamic form field. Ids of enums (control type, keypad, date
    /// validation mode, comparison type) are kept as numbers, null when not configured.
    /// </summary>
    public class FormFieldConfig
    {
        public int FormControlTypeId { get; set; }
        public string FieldLabel { get; set; }
        public string SuffixLabel { get; set; }
        public int DisplayIndex { get; set; }
        public bool IsRequired { get; set; }
        public int CustomAssetInfoTypeId { get; set; }
        public int CustomInfoTypeId { get; set; }
        public bool IsVersionedCustomAssetInfo { get; set; }
        public string DataBinding { get; set; }
        public string DefaultValue { get; set; }

        /// <summary>
        /// Name of the field this one depends on, or a "[expression]" over other fields.
        /// </summary>
        public string DependsOn { get; set; }
        public string CalculatedExpression { get; set; }
        public int? KeypadAction { get; set; }
        public string BarcodePrefix { get; set; }
        public string CompoundScanPattern { get; set; }
        public List<OptionItem> Options { get; set; }
        public bool UseCustomAssetInfoOptionsService { get; set; }
        public int NumberOfLinesForTextBox { get; set; }
        public int MaxLen { get; set; }
        public string ValidationPattern { get; set; }
        public string FailedValidationMessage { get; set; }

        /// <summary>
        /// The range check applies only when either bound is not zero.
        /// </summary>
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public int? UnitOfMeasureTypeId { get; set; }
        public int? DateValidationMode { get; set; }
        public int? ComparisonFieldId { get; set; }
        public int? ComparisonType { get; set; }
    }
}
