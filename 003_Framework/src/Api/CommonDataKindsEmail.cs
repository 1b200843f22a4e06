// https://developer.android.com/reference/android/provider/ContactsContract.CommonDataKinds

using System;

namespace Framework.Api
{
    /// <summary>
    /// Column names for email rows; Email, Type and Label reuse DATA1 to DATA3, as
    /// CommonDataKindsPhone's Number, Type and Label do.
    /// </summary>
    public class CommonDataKindsEmail
    {
 
        public const string Email = "DATA1";

        public const string Type = "DATA2";

        public const string Label = "DATA3";
    }
}
