// https://developer.android.com/reference/android/provider/ContactsContract.CommonDataKinds
//  ref <tt>DATA1</tt> is an alias for {@link #NUMBER}. Contains the phone number as the user entered it.

using System;

namespace Framework.Api
{
    /// <summary>
    /// Column names for the phone data kind in the Android contacts provider.
    /// </summary>
    public class CommonDataKindsPhone
    {
        /**
         * The phone number as the user entered it.
         * <P>Type: TEXT</P>
         */
        public const string Number = "DATA1";

        /**
         * The type of data, for example Home or Work.
         * <P>Type: INTEGER</P>
         */
        public const string Type = "DATA2";

        /**
         * The user provided label for the phone number, only used
         * if {@link #TYPE} is {@link #TYPE_CUSTOM}.
         * <P>Type: TEXT</P>
         */
        public const string Label = "DATA3";
    }
}
