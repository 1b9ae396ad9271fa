using System;
using Android.Util;
using Bill.Services.Abstract;
using Xamarin.Forms;

namespace Bill.Droid.Services
{
    /// <summary>
    /// Writes to logcat only on devices that IsGalmetroDeviceInternal reports as internal, and only
    /// once the app is running.
    /// </summary>
    public class LoggingImplementation : ILoggingRelease
    {
        public void Log(string message)
        {
            if (Application.Current is null)
                return;

            if (App.AppContext is null)
                return;

            var test = DeviceInfo.AndroidDeviceInfo.IsGalmetroDeviceInternal();
            if (test)
                Android.Util.Log.Debug("Bill", message);
        }
    }
}
