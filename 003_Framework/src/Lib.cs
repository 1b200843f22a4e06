using System;
using System.Threading;
using System.Threading.Tasks;

namespace Framework
{
    /// <summary>
    /// Small helpers shared by all parts: logging through Android's log and running work on the UI
    /// thread of GlobalObjects.CurrentActivity or on the thread pool.
    /// </summary>
    public static class Lib
    {
        private const string c_DefaultTag = "Framework";

        public static void Log(string a_Message)
        {
            Log(c_DefaultTag, a_Message);
        }

        public static void Log(string a_Tag, string a_Message)
        {
            Android.Util.Log.Debug(a_Tag, a_Message);
        }

        /// <summary>
        /// Runs at once when called on the UI thread, otherwise queues the action to it.
        /// </summary>
        public static void InvokeOnUiThread(Action a_Action)
        {
            GlobalObjects.CurrentActivity.RunOnUiThread(a_Action);
        }

        /// <summary>
        /// Always queues: the action runs later on the UI thread, even when called from it.
        /// </summary>
        public static void InvokeOnUiThreadAsync(Action a_Action)
        {
            Pool(() => InvokeOnUiThread(a_Action));
        }

        public static void InvokeOnUiThreadDelayed(int a_Milliseconds, Action a_Action)
        {
            Task.Delay(a_Milliseconds).ContinueWith(a_Task => InvokeOnUiThread(a_Action));
        }

        /// <summary>
        /// Runs the action on the UI thread and returns only when it has finished.
        /// </summary>
        public static void InvokeOnUiThreadWithBlock(Action a_Action)
        {
            using (var l_Done = new ManualResetEventSlim(false))
            {
                InvokeOnUiThread(() =>
                {
                    try
                    {
                        a_Action();
                    }
                    finally
                    {
                        l_Done.Set();
                    }
                });
                l_Done.Wait();
            }
        }

        public static void IgnoreException(Action a_Action)
        {
            try
            {
                a_Action();
            }
            catch (Exception)
            {
            }
        }

        public static void Pool(Action a_Action)
        {
            ThreadPool.QueueUserWorkItem(a_State => a_Action());
        }
    }
}
