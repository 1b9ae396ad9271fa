// Stand-in for Xamarin.Essentials.FileSystem (AppDataDirectory): the app's data folder, taken from the
// BILL_DATA_DIR environment variable, else the folder "Bill" under the user's local application data.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("BILL_DATA_DIR");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Bill");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }
}
