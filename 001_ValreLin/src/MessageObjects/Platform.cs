/*
 * One-letter codes for the supported platforms; each letter must stay distinct so a code maps back
 * to one platform.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using ValreLin.MessageObjects;

namespace ValreLin.MessageObjects
{
    internal class Platform
    {
        public const string Android = "A";
        public const string Ios = "I";
        public const string WindowsPhone = "P";
        public const string WindowsStore = "S";
        public const string WindowsDesktop = "D";
    }
}
