/*
 * When an analysis test happens, after or before filling; PostFill is zero.
 */
namespace TelviNix.Mobile.Enums;

public enum AnalysisTestTimes
{
    PostFill,
    PreFill
}
