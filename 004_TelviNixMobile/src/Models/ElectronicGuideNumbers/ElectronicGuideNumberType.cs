namespace TelviNix.Mobile.Models.ElectronicGuideNumbers;

/// <summary>
/// A kind of electronic guide number, shown under the client's name in DisplayIndex order.
/// </summary>
public class ElectronicGuideNumberType
{
    public int Id { get; set; }
    public string Description { get; set; }
    public string ClientGivenName { get; set; }
    public int DisplayIndex { get; set; }
}
