/*
 * Outcome kinds for a guide number response: standard, contingency, or a failed request.
 */
namespace TelviNix.Mobile.Models.ElectronicGuideNumbers;

public enum GuideNumberResponseType
{
    Standard,
    Contingency,
    RequestFailed
}
