namespace TelviNix.Mobile.Models.ElectronicGuideNumbers;

/// <summary>
/// The state of a guide number request: not answered yet, failed, answered with a contingency, or
/// answered with a guide number.
/// </summary>
public class GuideNumberRequestResponse
{
    public bool IsRequestFulfilled { get; private init; }

    public GuideNumberResponseType ResponseType { get; private init; }

    public string GuideNumber { get; private init; }

    public static GuideNumberRequestResponse RequestHasFailed() =>
        new() { IsRequestFulfilled = true, ResponseType = GuideNumberResponseType.RequestFailed };

    public static GuideNumberRequestResponse RequestIsNotFulfilled() =>
        new() { IsRequestFulfilled = false, ResponseType = GuideNumberResponseType.Standard };

    public static GuideNumberRequestResponse ContingencyRequiredResponse() =>
        new() { IsRequestFulfilled = true, ResponseType = GuideNumberResponseType.Contingency };

    public static GuideNumberRequestResponse GuideNumberReceivedResponse(string guideNumber) =>
        new() { IsRequestFulfilled = true, ResponseType = GuideNumberResponseType.Standard, GuideNumber = guideNumber };
}
