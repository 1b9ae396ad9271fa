/*
 * Reports whether the camera may be used for scanning, prompting the user only when permission is
 * not already granted.
 */
using System.Threading.Tasks;
using Bill.Business.Resources;
using Bill.Business.Utils.Helpers;
using Xamarin.Essentials;

namespace Bill.Utils.Helpers
{
    static class ScanHelper
    {
        public static async Task<bool> CanAccessToScan()
        {
            var cameraStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();

            if (cameraStatus == PermissionStatus.Granted)
            {
                return true;
            }

            // Only Denied or Restricted shows the explanation message. Any other status that is
            // not granted returns false without a message.
            cameraStatus = await Permissions.RequestAsync<Permissions.Camera>();

            if (cameraStatus == PermissionStatus.Denied || cameraStatus == PermissionStatus.Restricted)
            {
                MessageHelper.DisplayInformation(TextResources.Scan_RefusCamera_Titre, TextResources.Scan_RefusCamera_Description, null);
            }
            
            return cameraStatus == PermissionStatus.Granted;
        }
    }
}
