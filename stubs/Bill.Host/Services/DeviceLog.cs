// Stands in for what the phone shows outside the app (other apps, system settings, toasts) and for
// logcat: the device stand-ins say here what the phone would do.
using System;
using System.IO;

namespace Bill.Host.Services
{
    public static class DeviceLog
    {
        /// <summary>Something the user would see on the phone: written to the console.</summary>
        public static void Show(string what) => Console.WriteLine("  ~ " + what);

        /// <summary>Something only a log would get (logcat, analytics): written to device.log in the data directory.</summary>
        public static void Log(string what)
        {
            lock (typeof(DeviceLog))
                File.AppendAllText(Path.Combine(HeadlessPlatform.DataDirectory, "device.log"), DateTime.Now.ToString("HH:mm:ss ") + what + Environment.NewLine);
        }
    }
}
