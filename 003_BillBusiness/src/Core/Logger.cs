using System;
using System.Diagnostics;
using Bill.Business.Services.Abstract;
using Xamarin.Forms;

namespace Bill.Business.Core
{
    /// <summary>
    /// The app's log: every line goes to the debug output and the console, and to the platform's
    /// release log when one is registered (ILoggingRelease).
    /// </summary>
    public static class Logger
    {
        public static void WriteLog(string message)
        {
            var line = $"{DateTime.Now:HH:mm:ss.fff} [Bill] {message}";
            Debug.WriteLine(line);
            Console.WriteLine(line);
            ILoggingRelease release = null;
            try
            {
                release = DependencyService.Get<ILoggingRelease>();
            }
            catch (InvalidOperationException)
            {
                // DependencyService is not ready before Xamarin.Forms is initialised.
            }
            release?.Log(message);
        }

        public static void WriteLog(Exception exception)
        {
            WriteLog(exception?.ToString());
        }

        public static void WriteLog(object message)
        {
            WriteLog(message?.ToString());
        }
    }
}
