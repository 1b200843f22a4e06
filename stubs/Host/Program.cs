// Stand-in for the Android device: the console program (dotnet run --project stubs/Host [device.json]).
using System;

namespace Host
{
    public static class Program
    {
        /// <summary>
        /// Boots the app, then runs one command per line of standard input until quit or its end.
        /// </summary>
        public static void Main(string[] a_Args)
        {
            DeviceHost.Boot(a_Args.Length > 0 ? a_Args[0] : DeviceHost.DefaultDevicePath);
            string l_Line;
            while ((l_Line = Console.ReadLine()) != null && l_Line.Trim() != "quit")
            {
                Console.WriteLine("> " + l_Line.Trim());
                Console.Write(DeviceHost.Execute(l_Line));
            }
            Console.WriteLine("> quit");
            Console.Write(DeviceHost.Execute("quit"));
            Environment.Exit(0);
        }
    }
}
