namespace Framework
{
    /// <summary>
    /// Facts about the running app; the app sets them once at start (ThisAppInfo.InitAppInfo)
    /// before anything reads them.
    /// </summary>
    public static class AppInfo
    {
        public static string AppTitle;
        public static string AppTitleInternal;
        public static bool IsFree;
        public static string WarningEmail;
        public static string FeedbackEmail;
        public static string ExceptionEmail;
        public static string ValreLinAppKey;
        public static string ValreLinAccountKey;
        public static string GoogleAdUnitId;
        public static string GoogleAnalyticsTrackingId;

        /// <summary>
        /// A paid full version exists in the store under FullVersionShopId; the free app then
        /// reminds of it instead of asking for a rating.
        /// </summary>
        public static bool HasFullVersion;
        public static string FullVersionShopId;
        public static bool ShowRatingReminder = true;

        /// <summary>
        /// The version of the app assembly, e.g. "1.0.0.0".
        /// </summary>
        public static string AppVersion
        {
            get { return typeof(AppInfo).Assembly.GetName().Version.ToString(); }
        }
    }
}
