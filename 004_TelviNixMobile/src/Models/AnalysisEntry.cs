/*
 * One analyte measurement being entered: the rule it answers, the typed value, result, unit,
 * uncertainty, and the chosen instrument and principle.
 */
namespace TelviNix.Mobile.Models
{
    public class AnalysisEntry
    {
        public PostFillAnalyteTypeRuleAnalytes AnalyteRule { get; set; }
        public AnalyteEntryType AnalyteEntryType { get; set; }
        public string MeasurementValue { get; set; }
        public AnalyteResult AnalyteResult { get; set; }
        public string SelectedUnitOfMeasure { get; set; }
        public string Uncertainty { get; set; }
        public bool RequiredIndicatorEnabled { get;set; }
        public AnalyticInstrument Instrument { get; set; }
        public AnalyticPrinciple Principle { get; set; }

        /// <summary>
        /// Copies each property into a new entry. Instrument and Principle are classes, so the copy
        /// shares those objects with the original. Setting a property on one entry still leaves the
        /// other unchanged.
        /// </summary>
        public AnalysisEntry Clone()
        {
            return new AnalysisEntry
            {
                AnalyteRule = this.AnalyteRule,
                AnalyteEntryType = this.AnalyteEntryType,
                MeasurementValue = this.MeasurementValue,
                AnalyteResult = this.AnalyteResult,
                SelectedUnitOfMeasure = this.SelectedUnitOfMeasure,
                Uncertainty = this.Uncertainty,
                RequiredIndicatorEnabled = this.RequiredIndicatorEnabled,
                Instrument = this.Instrument,
                Principle = this.Principle
            };
        }
    }
}
