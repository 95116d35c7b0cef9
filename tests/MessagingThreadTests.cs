using System.Collections.Generic;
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
        messagingThread.Start("Worker", ThreadPriority.Normal);
        messagingThread.PutMessage(7);
        Assert.True(handled.WaitOne(5000));
        Assert.Equal("Worker", threadName);
        Assert.True(messagingThread.Stop());
    }
}
