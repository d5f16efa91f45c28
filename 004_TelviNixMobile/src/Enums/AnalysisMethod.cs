/*
 * Two analysis modes, single and batch, with Single as the zero default.
 */
namespace TelviNix.Mobile.Enums;

public enum AnalysisMethod
{
    Single,
    Batch
}
