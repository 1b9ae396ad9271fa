/*
 * Opens a local file in another app through a view intent. On API 24 and later, the file is shared
 * as a FileProvider content URI with the given MIME type, and every app that can handle it gets
 * read access. On older versions, the file is copied into the app's external Downloads folder and
 * that copy is opened as a PDF through a chooser. Any exception, including no app being able to
 * handle the intent, shows a short toast instead.
 */
using System;
using System.IO;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using AndroidX.Core.Content;
using Bill.Services.OpenFileService;
using Java.IO;
using Xamarin.Essentials;
using static Bill.Services.OpenFileService.OpenFileService;

namespace Bill.Droid.Services
{
    public class AndroidOpenFileExternally
    {
        public class OpenFileHelper : IOpenFileHelper
        {
            public void OpenFileFromPath(string filePath, string mimeType)
            {
                try
                {
                    Intent intent = new Intent(Intent.ActionView);
                    if ((int)Build.VERSION.SdkInt >= 24)
                    {
                        // This authority must match the FileProvider declared in the app manifest,
                        // and the file must sit in a path that provider exposes. Otherwise
                        // GetUriForFile throws.
                        string authority = "com.galmetro.bill.fileprovider";

                        Java.IO.File file = new Java.IO.File(filePath);
                        var uri = FileProvider.GetUriForFile(((Android.App.Activity)Xamarin.Essentials.Platform.CurrentActivity).ApplicationContext, authority, file);


                        intent.SetFlags(ActivityFlags.GrantReadUriPermission);
                        intent.SetDataAndType(uri, mimeType);
                        // Every activity that can open the URI gets access up front, so whichever
                        // one the system picks can read the file.
                        var resInfoList = ((Android.App.Activity)Xamarin.Essentials.Platform.CurrentActivity).PackageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly);
                        foreach (ResolveInfo resolveInfo in resInfoList)
                        {
                            var packageName = resolveInfo.ActivityInfo.PackageName;
                            ((Android.App.Activity)Xamarin.Essentials.Platform.CurrentActivity).GrantUriPermission(packageName, uri, ActivityFlags.GrantPrefixUriPermission | ActivityFlags.GrantWriteUriPermission | ActivityFlags.GrantReadUriPermission);
                        }

                        ((Android.App.Activity)Xamarin.Essentials.Platform.CurrentActivity).StartActivity(intent);
                    }
                    else
                    {
                        byte[] buffer = System.IO.File.ReadAllBytes(filePath);

                        // The copy always uses the same reglement.pdf name, so each open
                        // overwrites the previous copy. The MIME type below is fixed to PDF
                        // whatever mimeType says.
                        var filePathD=((Android.App.Activity)Xamarin.Essentials.Platform.CurrentActivity).GetExternalFilesDir(null).Path + Java.IO.File.Separator + Android.OS.Environment.DirectoryDownloads + "/reglement.pdf";
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePathD));
                        System.IO.File.WriteAllBytes(filePathD, buffer);

                        Java.IO.File file = new Java.IO.File(filePathD);
                        file.SetReadable(true);

                        intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearWhenTaskReset);
                        intent.SetDataAndType(Android.Net.Uri.FromFile(file), "application/pdf");
                        var c = Intent.CreateChooser(intent, "Ouvrir avec");
                        ((Android.App.Activity)Xamarin.Essentials.Platform.CurrentActivity).StartActivity(c);
                    }
                }
                catch (Exception)
                {
                    Android.Widget.Toast.MakeText(((Android.App.Activity)Xamarin.Essentials.Platform.CurrentActivity), "Vous n'avez pas d'application pour ouvrir ce fichier", Android.Widget.ToastLength.Short).Show();
                }
            }
        }
    }
}
