/*
 * Supplies app and device details for the shared IDeviceInfo contract, reading package data, build
 * properties and secure settings through the activity that Xamarin.Essentials currently tracks.
 */
using System.Text;
using Android.Provider;
using Bill.Services.DeviceInfo;
using Java.Util;
using Xamarin.Essentials;

namespace Bill.Droid.Services.DeviceInfo
{
    public class AndroidDeviceInfo : IDeviceInfo
    {
        public string AppVersion()
        {
            // Any null link in this chain returns "-1" instead of throwing; the package info is
            // looked up twice, once to check it and once to read VersionName.
            if (Platform.CurrentActivity == null || Platform.CurrentActivity.PackageManager == null || Platform.CurrentActivity.PackageName == null || Platform.CurrentActivity.PackageManager.GetPackageInfo(Platform.CurrentActivity.PackageName, 0) == null)
            {
                return "-1";
            }
            return Platform.CurrentActivity.PackageManager.GetPackageInfo(Platform.CurrentActivity.PackageName, 0).VersionName;
        }

        public string AppVersionCode()
        {
            // Unlike AppVersion there are no null checks here, so a missing activity throws; a
            // version code of zero is reported as "-1".
            if (AndroidX.Core.Content.PM.PackageInfoCompat.GetLongVersionCode(Platform.CurrentActivity.PackageManager.GetPackageInfo(Platform.CurrentActivity.PackageName, 0)) != 0)
            {
                return AndroidX.Core.Content.PM.PackageInfoCompat.GetLongVersionCode(Platform.CurrentActivity.PackageManager.GetPackageInfo(Platform.CurrentActivity.PackageName, 0)).ToString();
            }
            return "-1";
        }

        public void KillApp()
        {
            // Kills the app's own process by its pid, so no further managed code runs afterwards.
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
        }

        public string GenerateDeviceId()
        {
            var androidId = Settings.Secure.GetString(Platform.CurrentActivity.ContentResolver, Settings.Secure.AndroidId);
            // A name-based UUID is deterministic, so the same Android ID always yields the same
            // device id; a null Android ID makes GetBytes throw.
            string uuId = UUID.NameUUIDFromBytes(Encoding.UTF8.GetBytes(androidId)).ToString();
            return uuId;
        }

        public string OSCode()
        {
            return "A";
        }

        public string OSVersion()
        {
            return Android.OS.Build.VERSION.Release;
        }

        public string PhoneModel()
        {
            return Android.OS.Build.Model;
        }

        public bool IsGalmetroDevice()
        {
            return IsGalmetroDeviceInternal();
        }

        internal static bool IsGalmetroDeviceInternal()
        {
            AppLinkServiceImplementation appLinkServiceImplementation = new AppLinkServiceImplementation();
            return appLinkServiceImplementation.CanOpenStoreUrl("com.galmetro.galmetro");
        }

        /// <summary>
        /// Empty on Android; the method exists only to satisfy the interface.
        /// </summary>
        public void iOSSetSafeAera()
        {
        }
    }
}
