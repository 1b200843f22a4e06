using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Telephony;
using Framework.Extension;
using Java.Lang;

namespace Framework
{
    public class PhoneInfo
    {
        /// <summary>
        /// Function to get an "UserId", i.e. a id that identifies the user, while there is no user registry in the device.
        /// </summary>
        public static string GetUserId()
        {
            string id = null;
           TelephonyManager manager = (TelephonyManager)AndroidGlobal.Context.GetSystemService(Context.TelephonyService);

            // https://developer.android.com/reference/android/telephony/TelephonyManager.html#getSimSerialNumber()
            // Returns the serial number of the SIM, if applicable. Return null if it is unavailable.
            try
            {
                // Exceptions are swallowed so a denied permission falls through to the next
                // source.
                id = manager.SimSerialNumber;
            }
            catch (System.Exception)
            {
            }

            if (id.IsNullOrEmptyWithTrim())
            {
                // https://developer.android.com/reference/android/telephony/TelephonyManager.html#getDeviceId()
                // Returns the unique device ID, for example, the IMEI for GSM phones. Return null if device ID is not available.
                try
                {
                    id = manager.DeviceId;
                }
                catch (System.Exception)
                {
                }
            }

            if (id.IsNullOrEmptyWithTrim())
            {
                // http://developer.android.com/reference/android/provider/Settings.Secure.html#ANDROID_ID
                // 64-bit number (as a hex string) that is randomly generated when the user
                // first sets up the device and should remain constant for the lifetime of the user's device.
                id = Android.Provider.Settings.Secure.GetString(AndroidGlobal.Activity.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
            }
            return id;
        }

        /// <summary>
        /// Prefers the device id, falling back to GetUserId; as in GetUserId a denied permission
        /// falls through.
        /// </summary>
        public static string GetDeviceUniqueId()
        {
            string id = null;
            try
            {
                id = ((TelephonyManager)AndroidGlobal.Context.GetSystemService(Context.TelephonyService)).DeviceId;
            }
            catch (System.Exception)
            {
            }
            if (id.IsNullOrEmptyWithTrim())
            {
                id = PhoneInfo.GetUserId();
            }
            return id;
        }

        /// <summary>
        /// Reports processors currently available to the runtime, which may be fewer than the
        /// device has.
        /// </summary>
        public static int GetProcessorCount()
        {
            Runtime runtime = Runtime.GetRuntime();
            return runtime.AvailableProcessors();
        }
    }
}
