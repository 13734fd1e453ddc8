/*
 * Checks that TDSQueue's pop blocks until something is pushed, returns items first in first out,
 * and that Stop releases one waiting pop with null.
 */
using Cyladex.SmartLogic;
using Xunit;

namespace Tests.SmartLogic
{
    public class TDSQueueTests
    {
        [Fact]
        public void PopWaitsForPushAndKeepsTheOrder()
        {
            var queue = new TDSQueue();
            var popped = new Background<object[]>(() => new[] { queue.pop(), queue.pop() });
            // On the empty queue, the pop must still be blocked after 100 ms.
            Assert.False(popped.Done(100));
            queue.push("first");
            queue.push("second");
            Assert.Equal(new object[] { "first", "second" }, popped.Result());
        }

        [Fact]
        public void StopWakesAWaitingPopWithNullOnce()
        {
            var queue = new TDSQueue();
            var popped = new Background<object>(() => queue.pop());
            Assert.False(popped.Done(100));
            queue.Stop();
            Assert.Null(popped.Result());

            // After Stop, push and pop work as before.
            queue.push("next");
            Assert.Equal("next", queue.pop());
        }
    }
}
