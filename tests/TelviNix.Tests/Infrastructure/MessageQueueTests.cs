using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Messages;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// Messages left by one screen for another (MessageQueue).
/// </summary>
public class MessageQueueTests
{
    [Fact]
    public void A_screen_takes_only_its_kind_of_message_in_the_order_they_were_left()
    {
        var queue = new MessageQueue();
        queue.Publish(new FindInventorySearchMessage { LocationId = 1 }, new SavedWithNoItemsMessage(), new FindInventorySearchMessage { LocationId = 2 });
        var found = new List<int>();

        queue.Consume<FindInventorySearchMessage>(m => found.Add(m.LocationId));
        queue.Consume<FindInventorySearchMessage>(m => found.Add(m.LocationId));

        Assert.Equal(new[] { 1, 2 }, found);
        var others = 0;
        queue.Consume<SavedWithNoItemsMessage>(_ => others++);
        Assert.Equal(1, others);
    }

    [Fact]
    public async Task A_message_left_while_messages_are_handled_waits_for_the_next_turn()
    {
        var queue = new MessageQueue();
        queue.Publish(new SavedWithNoItemsMessage());
        var handled = 0;

        await queue.Consume<SavedWithNoItemsMessage>(async _ =>
        {
            handled++;
            queue.Publish(new SavedWithNoItemsMessage());
            await Task.Yield();
        });

        Assert.Equal(1, handled);
        queue.Consume<SavedWithNoItemsMessage>(_ => handled++);
        Assert.Equal(2, handled);
    }
}
