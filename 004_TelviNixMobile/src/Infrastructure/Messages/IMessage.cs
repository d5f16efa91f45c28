namespace TelviNix.Mobile.Infrastructure.Messages
{
    /// <summary>
    /// A message that can be published on the MessageQueue and consumed by its type.
    /// </summary>
    public interface IMessage
    {
    }
}
