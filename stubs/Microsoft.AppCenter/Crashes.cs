// Stand-in for Microsoft.AppCenter.Crashes.Crashes (TrackError) of the Microsoft.AppCenter.Crashes
// package: the crash-reporting service is the log; each error is written to standard error with the
// user id set by AppCenter.SetUserId, its properties and the exception with its stack trace.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        static readonly object Gate = new object();

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            lock (Gate)
            {
                if (exception == null)
                {
                    Console.Error.WriteLine("[AppCenter] TrackError ignored: no exception given");
                    return;
                }
                var propertiesText = properties == null
                    ? string.Empty
                    : string.Join(", ", properties.Select(property => $"{property.Key}={property.Value}"));
                Console.Error.WriteLine($"[AppCenter] error {DateTimeOffset.UtcNow:O} user={AppCenter.UserId} {{{propertiesText}}}");
                Console.Error.WriteLine(exception.ToString());
                Console.Error.Flush();
            }
        }
    }
}
