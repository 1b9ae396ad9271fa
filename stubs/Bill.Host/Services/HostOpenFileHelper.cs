// Stands in for 004_BillDroid AndroidOpenFileExternally.OpenFileHelper: opens a file in another app.
using System.IO;
using Bill.Business.Services;

namespace Bill.Host.Services
{
    public class HostOpenFileHelper : IOpenFileHelper
    {
        public void OpenFileFromPath(string filePath, string mimeType) =>
            DeviceLog.Show(File.Exists(filePath) ? "open " + filePath + " (" + mimeType + ") in a viewer" : "no application can open " + filePath);
    }
}
