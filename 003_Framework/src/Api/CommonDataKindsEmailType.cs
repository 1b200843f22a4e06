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

        // standard_value
        public const string Custom = "0";

        /**
         * A type of the e-mail address.
         */
        // standard_value
        public const string Home = "1";

        // standard_value
        public const string Work = "2";

        // standard_value
        public const string Other = "3";

        // standard_value
        public const string Mobile = "4";

    }
}
