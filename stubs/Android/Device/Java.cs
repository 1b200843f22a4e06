// Stand-in for the Android platform's Java bindings: Java.Lang.Object, Runnable, Runtime and Java.Net.InetAddress.
using System;

namespace Java.Lang
{
    public class Object
    {
    }

    public sealed class Runnable : Object
    {
        private readonly Action _Handler;

        public Runnable(Action handler)
        {
            _Handler = handler;
        }

        public void Run()
        {
            _Handler();
        }
    }

    public class Runtime : Object
    {
        private static readonly Runtime s_Runtime = new Runtime();

        private Runtime()
        {
        }

        public static Runtime GetRuntime()
        {
            return s_Runtime;
        }

        /// <summary>
        /// The processors of this machine.
        /// </summary>
        public int AvailableProcessors()
        {
            return Environment.ProcessorCount;
        }
    }
}

namespace Java.Net
{
    public class InetAddress : Java.Lang.Object
    {
        private readonly System.Net.IPAddress _Address;

        private InetAddress(System.Net.IPAddress a_Address)
        {
            _Address = a_Address;
        }

        /// <summary>
        /// The bytes in network order, 4 for IPv4 or 16 for IPv6.
        /// </summary>
        public static InetAddress GetByAddress(byte[] addr)
        {
            return new InetAddress(new System.Net.IPAddress(addr));
        }

        public string HostAddress
        {
            get { return _Address.ToString(); }
        }
    }
}
