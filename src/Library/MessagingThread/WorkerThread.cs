/*
 * Wraps a single thread: Start creates it on the given routine, sets its priority and name and
 * launches it, and Abort stops it if Start has already been called.
 */
using System;
using System.Threading;

namespace Library.MessagingThread
{
    class WorkerThread
    {
        private Thread TheThread;

        public WorkerThread()
        { }

        public void Start(ThreadRoutineDelegate threadRoutine, String threadName, ThreadPriority priority)
        {
            TheThread = new Thread(new ThreadStart(threadRoutine));
            TheThread.Priority = priority;
            TheThread.Name = threadName;
            TheThread.Start();
        }

        public delegate void ThreadRoutineDelegate();

        public Boolean Abort()
        {
            if (TheThread != null)
            {
                TheThread.Abort();

                // Waits at most 500 ms for the aborted thread to end, and the method returns true
                // whether or not it has ended by then.
                TheThread.Join(500);
                
                return true;
            }
            
            return true;
        }
    }
}
