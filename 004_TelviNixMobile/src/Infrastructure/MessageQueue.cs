/*
 * Holds published messages in memory until a consumer asks for them by type. Each Consume hands
 * over every queued message of that type, in publish order, and removes them from the queue.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Messages;

namespace TelviNix.Mobile.Infrastructure
{
    public class MessageQueue
    {
        private readonly List<IMessage> messages;

        public MessageQueue()
        {
            messages = new List<IMessage>();
        }
        public void Publish(params IMessage[] messagesToQueue)
        {
            messages.AddRange(messagesToQueue);
        }

        public void Consume<T>(Action<T> action) where T : IMessage
        {
            // Matching messages are taken out before any action runs, so messages of the same type
            // that an action publishes stay queued for a later Consume.
            var messagesToConsume = messages.Where(m => m is T).ToList();
            messages.RemoveAll(messagesToConsume.Contains);
            foreach (var message in messagesToConsume)
            {
                action(message.CastAs<T>());
            }
        }

        public async Task Consume<T>(Func<T, Task> action) where T : IMessage
        {
            var messagesToConsume = messages.Where(m => m is T).ToList();
            messages.RemoveAll(messagesToConsume.Contains);
            foreach (var message in messagesToConsume)
            {
                await action(message.CastAs<T>());
            }
        }
    }
}
