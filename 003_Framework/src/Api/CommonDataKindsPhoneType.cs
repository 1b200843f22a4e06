// https://developer.android.com/reference/android/provider/ContactsContract.CommonDataKinds

namespace Framework.Api
{
    /// <summary>
    /// Values stored in the Type column (DATA2) of a phone row; the numbering is not the same as
    /// for e-mail types.
    /// </summary>
    public class CommonDataKindsPhoneType
    {
        /**
     * A custom type. The custom label should be supplied by user.
     */
        public const string Custom = "0";

        /**
     * A type of the telephone number.
     */

        public const string Home = "1";
        public const string Mobile = "2";
        public const string Work = "3";
        public const string FaxWork = "4";
        public const string FaxHome = "5";
    }
}
