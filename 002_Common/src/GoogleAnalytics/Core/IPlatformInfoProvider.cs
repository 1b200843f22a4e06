using System;

namespace GoogleAnalytics.Core
{
    /// <summary>
    /// Platform specific implementations should implement this interface to provide platform info e.g. ScreenResolution
    /// </summary>
    public interface IPlatformInfoProvider
    {
        void OnTracking();

        /// <summary>
        /// Platform populated screen resolution e.g. 400x500
        /// </summary>
        Dimensions ScreenResolution { get; }

        /// <summary>
        /// Raised so that consumers can read ScreenResolution again after it changes.
        /// </summary>
        event EventHandler ScreenResolutionChanged;

        /// <summary>
        /// Platform populated ViewPort resolution e.g. 400x500 (no navigation bars or keyboard etc.)
        /// </summary>
        Dimensions ViewPortResolution { get; }

        event EventHandler ViewPortResolutionChanged;

        /// <summary>
        /// Platform specific language code e.g. en-US
        /// </summary>
        string UserLanguage { get; }

        /// <summary>
        /// Platform specific user agent string e.g. Mozilla/5.0 (iPhone; CPU iPhone OS 5_0 like Mac OS X) AppleWebKit/534.46 (KHTML, like Gecko) Version/5.1 Mobile/9A334 Safari/7534.48.3
        /// </summary>
        /// <returns>string of the user agent</returns>
        string GetUserAgent();

        /// <summary>
        /// The only member with a setter, so code outside the provider can assign the client id.
        /// </summary>
        string AnonymousClientId { get; set; }

        /// <summary>
        /// Platform specific Screen colour bits
        /// </summary>
        int? ScreenColorDepthBits { get; }


    }
}
