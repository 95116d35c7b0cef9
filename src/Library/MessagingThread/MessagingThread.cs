//******************************************************************************/
//Filename - MessagingThread.cs
//Comments - A thread capable of containing message events and callbacks.
//******************************************************************************/
using System;
using System.Threading;
using System.Collections.Generic;

namespace Library.MessagingThread
{
    /// <summary>
    /// Runs a worker thread that waits on a MessageQueue and calls the callback registered for each
    /// integer message it takes. Start must run before PutMessage, DeleteMessage or Stop, because
    /// the queue is created there.
    /// </summary>
    public class MessagingThread
    {
        public delegate void MessageHandlerDelegate();
        public delegate void AbortThreadCleanupDelegate();
        
        private MessageQueue messageQueue;
        private WorkerThread workerThread;
        /// <summary>
        /// Holds one callback per message number. A message with no entry, or a null entry, is
        /// taken from the queue and dropped.
        /// </summary>
        private Dictionary<int, MessageHandlerDelegate> MessageCallbacks;
        private AbortThreadCleanupDelegate abortThreadCleanup;

        /// <summary>
        /// Message numbers listed here are not added again when PeekMessage reports that same
        /// number.
        /// </summary>
        public List<int> QueueOnceMessageList = null;


        public AbortThreadCleanupDelegate AbortThreadCleanup
        {
            get { return abortThreadCleanup; }
            set { abortThreadCleanup = value; }
        }

        public MessagingThread()
        {
            MessageCallbacks = new Dictionary<int, MessageHandlerDelegate>();
            AbortThreadCleanup = null;
            QueueOnceMessageList = new List<int>();
        }

        //For all intents and purposes, this is the ThreadPoll funtion.  It examines the message queue, makes sure that the next message number
        //has a callback specified in the dictionary.  Then calls that callback.
        public void TheThread()
        {
            int newMessage = 0;
            try
            {
                while (true)
                {
                    // Waits for the queue's event, then drains every available message before
                    // waiting again.
                    messageQueue.MessageEvent.WaitOne();
                    while (messageQueue.GetMessage(ref newMessage) != MessageQueue.Status.NoMessageAvailable)
                    {
                        if (MessageCallbacks.ContainsKey(newMessage) == true)
                        {
                            if (MessageCallbacks[newMessage] != null)
                            {
                                // A handler that fails ends only its own message, not the loop.
                                try
                                {
                                    MessageCallbacks[newMessage]();
                                }
                                catch (Exception exception) when (!(exception is ThreadAbortException))
                                {
                                }
                            }
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch
            {
                
            }

        }
        //Add Message callback to the Dictionary
        public void AddMessageCallback(int messageValue, MessageHandlerDelegate messageCallback)
        {
            // Registering a number again replaces its earlier callback.
            if (MessageCallbacks.ContainsKey(messageValue))
                MessageCallbacks.Remove(messageValue);
            MessageCallbacks.Add(messageValue, messageCallback);
        }

        public void Start(string name, ThreadPriority priority)
        {
            messageQueue = new MessageQueue();
            workerThread = new WorkerThread();
            workerThread.Start(new WorkerThread.ThreadRoutineDelegate(TheThread), name, priority);
        }

        public bool Stop()
        {
            bool threadKilled = true;
            int newMessage = 0;

            // The cleanup callback runs first, then pending messages are discarded, then the
            // thread is aborted.
            if (AbortThreadCleanup != null)
                AbortThreadCleanup();

            // Empty out the message queue before killing the thread.
            do
            {
            } while (messageQueue.GetMessage(ref newMessage) != MessageQueue.Status.NoMessageAvailable);


            if (workerThread != null)
                threadKilled = workerThread.Abort();

            // Returns true when no worker thread exists; otherwise returns what WorkerThread.Abort
            // reports.
            return threadKilled;

        }

        public void PutMessage(int newMessage)
        {
            bool putMessage = true;
            int peekMessage = 0;
            // Example: with 5 in QueueOnceMessageList and PeekMessage reporting 5, a second 5 is
            // not queued. If PeekMessage reports 3, a 5 is queued even when the queue already
            // holds one.
            bool isQueued = messageQueue.PeekMessage(ref peekMessage) == MessageQueue.Status.MessageAvailable;

            if (isQueued && peekMessage == newMessage && QueueOnceMessageList.Contains(newMessage))
            {
                putMessage = false;
            }

            if (putMessage)
            {
                messageQueue.PutMessage(newMessage);
            }
        }

        /// <summary>
        /// Passes the number to the queue's CleanMessage.
        /// </summary>
        public void DeleteMessage(int message)
        {
            messageQueue.CleanMessage(message);
        }

    }
}
