/*
 * A message with no payload; receiving it is the whole signal.
 */
namespace TelviNix.Mobile.Infrastructure.Messages
{
    public class SavedWithNoItemsMessage: IMessage
    {
    }
}
