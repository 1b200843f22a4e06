// https://developer.android.com/reference/android/provider/ContactsContract.CommonDataKinds


namespace Framework.Api
{
    /// <summary>
    /// Values stored in the Type column (DATA2) of an e-mail row, as strings for use in query
    /// selections.
    /// </summary>
    public class CommonDataKindsEmailType
    {
        /**
         * A custom type. The custom label should be supplied by user.
         */

        public const string Custom = "0";

        /**
         * A type of the e-mail address.
         */
        public const string Home = "1";

        public const string Work = "2";

        public const string Other = "3";

        public const string Mobile = "4";

    }
}
