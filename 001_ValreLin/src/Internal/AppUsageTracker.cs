/*
 * Counts launches and activations and accumulates the app's active time. Every value lives in
 * static fields shared by all instances and is persisted through AppSettingsBase under keys
 * prefixed AS365_. Counters load lazily on their first read. The two active-time readers advance
 * the clock themselves: each read adds the time since s_LastUpdateTime and then moves that mark to
 * now. Created and Activated reset the mark and bump a counter, while Deactivated and Closing
 * accrue time and save. The constructor also detects the first start and forwards Android
 * unhandled throwables to the UnhandledException event.
 */
using System;
using Framework;

namespace ValreLin.Internal
{
    internal class AppUsageTracker
    {
        #region Fields...

        private const string PrefixQualifier = "AS365_";
        private const string UsageTimeQualifier = "AS365_TotalActiveTime";
        private const string LaunchCountQualifier = "AS365_LaunchCount";
        private const string ActivateCountQualifier = "AS365_ActivateCount";
        private const string FirstStartTimeQualifier = "AS365_FirstStartTime";
        private const string SessionGuidQualifier = "AS365_SessionGuid";
        private const string DeviceLoggedQualifier = "AS365_DeviceLogged";

        /// <summary>
        /// Mark from which the next read of TotalActiveTime or SessionActiveTime measures elapsed
        /// time; it starts when the type loads and is reset by Created, by Activated and by each
        /// such read.
        /// </summary>
        private static DateTime s_LastUpdateTime = DateTime.Now;
        private static TimeSpan s_SessionActiveTime;
        private static bool s_IsFirstStart;
        private static bool s_EventsRegistered;

        /// <summary>
        /// Nullable caches: null means not yet loaded from settings, so the matching property reads
        /// the stored value once and then works in memory until SaveSettings writes it back.
        /// </summary>
        private static TimeSpan? s_UsageTime;
        private static int? s_LaunchCount;
        private static bool? s_DeviceLogged;
        private static int? s_ActivateCount;

        #endregion

        #region Props...

        /// <summary>
        /// Raised only from the Android throwable hook, passing on that hook's sender and the
        /// exception carried in its event args.
        /// </summary>
        public event UnhandledException UnhandledException;
        /// <summary>
        /// Static, so once the first instance has found no stored first-start time, this stays true
        /// for the rest of the process.
        /// </summary>
        public bool IsFirstStart { get { return s_IsFirstStart; } }

        #endregion

        #region Constructor...

        /// <summary>
        /// On a run where no first-start time is stored yet, stores the current time and sets the
        /// first-start flag; on later runs the stored value is found and the flag stays false.
        /// </summary>
        public AppUsageTracker()
        {
            if (!FirstStartTime.HasValue)
            {
                FirstStartTime = DateTime.Now;
                s_IsFirstStart = true;
            }

            RegisterEvents();
        }

        #endregion

        #region Handling...
        
        /// <summary>
        /// The static guard makes registration happen once per process; the handlers are bound to
        /// the instance that got here first, so only that instance's UnhandledException subscribers
        /// are raised.
        /// </summary>
        private void RegisterEvents()
        {
            if (!s_EventsRegistered)
            {
                s_EventsRegistered = true;
                PseudoLaunch();
                AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
                Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironmentOnUnhandledExceptionRaiser;
            }
        }

        private void AndroidEnvironmentOnUnhandledExceptionRaiser(object sender, Android.Runtime.RaiseThrowableEventArgs raiseThrowableEventArgs)
        {
            if (UnhandledException != null)
            {
                UnhandledException(sender, raiseThrowableEventArgs.Exception);
            }
        }

        private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
        }

        private void PseudoLaunch()
        {
        }

        /// <summary>
        /// Resets the clock mark so that time before this call is not counted, then bumps the
        /// launch count and persists everything at once.
        /// </summary>
        public void Created()
        {
            s_LastUpdateTime = DateTime.Now;
            LaunchCount++;
            SaveSettings();
        }

        /// <summary>
        /// Unlike Created, this saves nothing; the new activate count reaches storage only on the
        /// next SaveSettings, which Deactivated or Closing trigger.
        /// </summary>
        public void Activated()
        {
            s_LastUpdateTime = DateTime.Now;
            ActivateCount++;
        }

        /// <summary>
        /// Closing and Deactivated do the same two steps: fold the elapsed time into the cache,
        /// then write all counters.
        /// </summary>
        public void Closing()
        {
            UpdateActiveTime();
            SaveSettings();
        }

        public void Deactivated()
        {
            UpdateActiveTime();
            SaveSettings();
        }

        /// <summary>
        /// Reading TotalActiveTime has already folded the elapsed time into s_UsageTime, so this
        /// assignment stores the same value the getter just returned.
        /// </summary>
        private static void UpdateActiveTime()
        {
            s_UsageTime = TotalActiveTime;
        }

        #endregion

        #region Store...

        /// <summary>
        /// Reads TotalActiveTime once more, so any time since the last read is added before it is
        /// saved; FirstStartTime and SessionGuid are written elsewhere, not here.
        /// </summary>
        private void SaveSettings()
        {
            AppSettingsBase.Set(UsageTimeQualifier, TotalActiveTime);
            AppSettingsBase.Set(ActivateCountQualifier, ActivateCount);
            AppSettingsBase.Set(LaunchCountQualifier, LaunchCount);
            AppSettingsBase.Set(DeviceLoggedQualifier, DeviceLogged);
        }

        #endregion

        #region Core...

        public static TimeSpan TotalActiveTime
        {
            get
            {
                // Loads the stored total only once per process, with zero as the default.
                if (!s_UsageTime.HasValue)
                {
                    s_UsageTime = AppSettingsBase.GetOrSetDefault(UsageTimeQualifier, TimeSpan.FromSeconds(0));
                }
                // Example: with a stored total of 5 min and a mark at 10:00:00, a read at 10:00:30
                // returns 5 min 30 s, adds 30 s to the session time and moves the mark to
                // 10:00:30, so an immediate second read adds almost nothing.
                var l_Diff = DateTime.Now - s_LastUpdateTime;
                s_UsageTime = (s_UsageTime + l_Diff); //if usageTime is during this session
                s_SessionActiveTime += l_Diff;
                s_LastUpdateTime = DateTime.Now;
                return s_UsageTime.Value;
            }
            // Replaces only the in-memory cache; nothing reaches storage until SaveSettings runs.
            set
            {
                s_UsageTime = value;
            }
        }
        
        public static int LaunchCount
        {
            get
            {
                if (!s_LaunchCount.HasValue)
                {
                    // Zero is the default when nothing has been stored; ActivateCount and
                    // DeviceLogged below load the same way.
                    s_LaunchCount = AppSettingsBase.GetOrSetDefault(LaunchCountQualifier, 0);
                }
                return s_LaunchCount.Value;
            }
            set
            {
                s_LaunchCount = value;
            }
        }

        public static bool DeviceLogged
        {
            get
            {
                if (!s_DeviceLogged.HasValue)
                {
                    s_DeviceLogged = AppSettingsBase.GetOrSetDefault(DeviceLoggedQualifier, false);
                }
                return s_DeviceLogged.Value;
            }
            set
            {
                s_DeviceLogged = value;
            }
        }

        public static int ActivateCount
        {
            get
            {
                if (!s_ActivateCount.HasValue)
                {
                    s_ActivateCount = AppSettingsBase.GetOrSetDefault(ActivateCountQualifier, 0);
                }
                return s_ActivateCount.Value;
            }

            set
            {
                s_ActivateCount = value;
            }
        }
        
        public static string SessionGuid
        {
            get
            {
                // A new Guid string is built on every read and handed to GetOrSetDefault as the
                // default for the stored key.
                return AppSettingsBase.GetOrSetDefault(SessionGuidQualifier, Guid.NewGuid().ToString());
            }
        }
        
        public static DateTime? FirstStartTime
        {
            get
            {
                // Null while no value is stored under the key; the constructor relies on this to
                // detect the first start.
                return AppSettingsBase.GetOrDefault<DateTime?>(FirstStartTimeQualifier);
            }
            set
            {
                AppSettingsBase.Set(FirstStartTimeQualifier, value);
            }
        }
        
        public static TimeSpan SessionActiveTime
        {
            get
            {
                // Same accrual as TotalActiveTime, but without loading the stored total first, and
                // it returns only the time gathered in this process.
                var l_Diff = DateTime.Now - s_LastUpdateTime;
                s_UsageTime = (s_UsageTime + l_Diff); //if usageTime is during this session
                s_SessionActiveTime += l_Diff;
                s_LastUpdateTime = DateTime.Now;
                return s_SessionActiveTime;
            }
        }

        #endregion
    }
}
