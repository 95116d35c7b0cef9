/*
 * Thread-safe FIFO of integer messages. PutMessage enqueues and signals MessageEvent, so a
 * consumer thread can wait on that event and then drain with GetMessage until it reports
 * NoMessageAvailable. Every queue operation takes the same lock object.
 */
using System.Collections.Generic;
using System.Threading;

namespace Library.MessagingThread
{
    internal class MessageQueue
    {
        /// <summary>
        /// Auto-reset: several PutMessage calls before a wait still release only one wait, so a
        /// woken consumer should keep calling GetMessage until the queue is empty.
        /// </summary>
        public AutoResetEvent MessageEvent;
        private Queue<int> TheMessageQueue;
        private object MessageQueueLockObject;

        public MessageQueue()
        {
            MessageEvent = new AutoResetEvent(false);
            TheMessageQueue = new Queue<int>();
            MessageQueueLockObject = new object();
        }

        public void PutMessage(int newMessage)
        {
            lock (MessageQueueLockObject)
            {
                TheMessageQueue.Enqueue(newMessage);
                MessageEvent.Set();
            }
        }

        public enum Status
        {
            MessageAvailable, NoMessageAvailable
        };

        /// <summary>
        /// message is left unchanged when the queue is empty, so check the returned Status before
        /// using it.
        /// </summary>
        public MessageQueue.Status GetMessage(ref int message)
        {
            lock (MessageQueueLockObject)
            {
                if (TheMessageQueue.Count > 0)
                {
                    message = TheMessageQueue.Dequeue();
                    return (Status.MessageAvailable);
                }
                else
                {
                    return (Status.NoMessageAvailable);
                }
            }
        }

        public Status PeekMessage(ref int message)
        {
            lock (MessageQueueLockObject)
            {
                if (TheMessageQueue.Count > 0)
                {
                    message = TheMessageQueue.Peek();
                    return (Status.MessageAvailable);
                }
                else
                {
                    return (Status.NoMessageAvailable);
                }
            }
        }

        public void CleanMessage(int messageToRemove)
        {
            lock (MessageQueueLockObject)
            {
                int numMsgs;
                int message;

                if (TheMessageQueue.Contains(messageToRemove))
                {
                    numMsgs = TheMessageQueue.Count;
                    // Rotates the queue once and re-enqueues each item unless it equals
                    // messageToRemove, so the remaining items keep their order; for example,
                    // removing 1 from [1,2,1,3] gives [2,3].
                    for (int count = 0; count < numMsgs; count++)
                    {
                        message = TheMessageQueue.Dequeue();
                        if (message != messageToRemove)
                            TheMessageQueue.Enqueue(message);
                    }
                }
            }
        }
    }
}
