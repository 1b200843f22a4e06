// Stand-in for the Android platform: the app's one UI thread (main looper) with its message queue.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.Stubs
{
    /// <summary>
    /// One dedicated UI thread that runs posted actions in order. An action that throws is handed to
    /// AndroidEnvironment.UnhandledExceptionRaiser and written to standard error; the thread goes on.
    /// </summary>
    public static class UiThread
    {
        private static readonly object s_Lock = new object();
        private static readonly Queue<Action> s_Queue = new Queue<Action>();
        private static Thread s_Thread;
        private static bool s_Busy;

        public static bool IsCurrent
        {
            get { return Thread.CurrentThread == s_Thread; }
        }

        /// <summary>
        /// Queues the action to run on the UI thread after what is already queued.
        /// </summary>
        public static void Post(Action a_Action)
        {
            lock (s_Lock)
            {
                if (s_Thread == null)
                {
                    s_Thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
                    s_Thread.Start();
                }
                s_Queue.Enqueue(a_Action);
                Monitor.PulseAll(s_Lock);
            }
        }

        /// <summary>
        /// Runs the action at once when called on the UI thread, else posts it.
        /// </summary>
        public static void Run(Action a_Action)
        {
            if (IsCurrent)
                a_Action();
            else
                Post(a_Action);
        }

        /// <summary>
        /// Waits until the queue is empty and no action is running. Returns at once on the UI thread.
        /// </summary>
        public static void WaitIdle()
        {
            if (IsCurrent) return;
            lock (s_Lock)
            {
                while (s_Queue.Count > 0 || s_Busy)
                    Monitor.Wait(s_Lock);
            }
        }

        private static void Loop()
        {
            while (true)
            {
                Action l_Action;
                lock (s_Lock)
                {
                    s_Busy = false;
                    while (s_Queue.Count == 0)
                    {
                        Monitor.PulseAll(s_Lock);
                        Monitor.Wait(s_Lock);
                    }
                    l_Action = s_Queue.Dequeue();
                    s_Busy = true;
                }

                try
                {
                    l_Action();
                }
                catch (Exception l_Exception)
                {
                    Android.Runtime.AndroidEnvironment.Raise(l_Exception);
                    Console.Error.WriteLine("log: AndroidRuntime: " + l_Exception);
                }
            }
        }
    }
}
