using System;
using System.Collections.Generic;
using Bill.Business.Services;

namespace Bill.Business.Core
{
    /// <summary>
    /// Reports a caught error to the crash-reporting service, tagged with the class and method it
    /// came from, and writes it to the log.
    /// </summary>
    public static class LoggerOnline
    {
        public static void TrackError(object source, string methodName, Exception exception)
        {
            var origin = (source as Type ?? source?.GetType())?.Name;
            Logger.WriteLog($"{origin}.{methodName}: {exception}");
            TrackErrorService.SendError(origin, exception, new Dictionary<string, string> { { "Method", methodName } });
        }
    }
}
