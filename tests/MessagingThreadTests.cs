/*
 * Checks MessagingThread, which runs handlers registered by integer message id on a named worker
 * thread. Start begins the loop, PutMessage queues ids, and Stop ends the thread. Each test blocks
 * the worker inside a handler using ManualResetEvent, so the messages queued behind it pile up and
 * the queue rules can be checked.
 */
using System.Threading;
using Library.MessagingThread;
using Xunit;

public class MessagingThreadTests
{
    [Fact]
    public void HandlerRunsOnTheWorkerThread()
    {
        MessagingThread messagingThread = new MessagingThread();
        ManualResetEvent handled = new ManualResetEvent(false);
        string threadName = null;
        messagingThread.AddMessageCallback(7, delegate { threadName = Thread.CurrentThread.Name; handled.Set(); });
        // Message 8's handler throws, and message 7 is still handled after it.
        messagingThread.AddMessageCallback(8, delegate { throw new System.InvalidOperationException(); });
        messagingThread.Start("Worker", ThreadPriority.Normal);
        // A handler that fails does not end the worker loop.
        messagingThread.PutMessage(8);
        messagingThread.PutMessage(7);
        // Waits are capped at 5 s, so a stuck worker fails the test instead of hanging it.
        Assert.True(handled.WaitOne(5000));
        Assert.Equal("Worker", threadName);
        Assert.True(messagingThread.Stop());
    }

    [Fact]
    public void QueueOnceMessageIsNotQueuedTwiceAtTheHead()
    {
        MessagingThread messagingThread = new MessagingThread();
        ManualResetEvent release = new ManualResetEvent(false);
        ManualResetEvent busy = new ManualResetEvent(false);
        int handledTwice = 0;
        int handledZero = 0;
        // Ids on QueueOnceMessageList get the duplicate check in PutMessage.
        messagingThread.QueueOnceMessageList.Add(2);
        messagingThread.QueueOnceMessageList.Add(0);
        // Message 1 holds the worker until release is set. Waiting on busy makes sure the worker
        // is inside this handler before the later messages are queued.
        messagingThread.AddMessageCallback(1, delegate { busy.Set(); release.WaitOne(); });
        messagingThread.AddMessageCallback(2, delegate { Interlocked.Increment(ref handledTwice); });
        messagingThread.AddMessageCallback(0, delegate { Interlocked.Increment(ref handledZero); });
        messagingThread.Start("Worker", ThreadPriority.Normal);
        messagingThread.PutMessage(1);
        Assert.True(busy.WaitOne(5000));
        // Queue-once message 0 is queued into the empty queue, and so is the first 2; the second
        // 2 finds a 2 at the head already.
        messagingThread.PutMessage(0);
        messagingThread.PutMessage(0);
        messagingThread.PutMessage(2);
        messagingThread.PutMessage(2);
        release.Set();
        // Nothing signals that the queue is drained, so a fixed pause gives the worker time to
        // finish.
        Thread.Sleep(300);
        // The repeated 0 is dropped but both 2s are handled, so a duplicate is dropped only in the
        // case the comment above describes, not every time.
        Assert.Equal(1, handledZero);
        Assert.Equal(2, handledTwice);
        messagingThread.Stop();
    }

    [Fact]
    public void StopDropsPendingMessagesAndEndsTheThread()
    {
        MessagingThread messagingThread = new MessagingThread();
        ManualResetEvent busy = new ManualResetEvent(false);
        int handled = 0;
        bool cleanedUp = false;
        // AbortThreadCleanup is called when Stop ends the worker.
        messagingThread.AbortThreadCleanup = delegate { cleanedUp = true; };
        // This handler never returns, so Stop must end the thread while it is inside a handler and
        // still return true.
        messagingThread.AddMessageCallback(1, delegate { busy.Set(); Thread.Sleep(Timeout.Infinite); });
        messagingThread.AddMessageCallback(5, delegate { Interlocked.Increment(ref handled); });
        messagingThread.Start("Worker", ThreadPriority.Normal);
        messagingThread.PutMessage(1);
        Assert.True(busy.WaitOne(5000));
        messagingThread.PutMessage(5);
        messagingThread.PutMessage(5);
        Assert.True(messagingThread.Stop());
        Assert.True(cleanedUp);
        // The two 5s queued before Stop and the one put after it are never handled.
        messagingThread.PutMessage(5);
        Thread.Sleep(300);
        Assert.Equal(0, handled);
    }
}
