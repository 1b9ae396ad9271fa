// Stand-in for Xamarin.Essentials.Browser, Launcher, Map, PhoneDialer, Email and Share (with
// BrowserLaunchMode, MapLaunchOptions, NavigationMode, EmailMessage, ShareTextRequest, ShareFileRequest, ShareFile): this machine
// opens no other app, so each prints to standard output, on one line, what it would open.
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred = 0,
        External = 1
    }

    public enum NavigationMode
    {
        Default = 1
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }

        public NavigationMode NavigationMode { get; set; }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }

        public string Subject { get; set; }

        public string Text { get; set; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }

        public ShareFile File { get; set; }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath, string contentType)
        {
            FullPath = fullPath;
            ContentType = contentType;
        }

        public string FullPath { get; }

        public string ContentType { get; }
    }

    internal static class Opened
    {
        // One line a request: line breaks inside the values are written as \n.
        public static Task Print(string what, string text)
        {
            Console.Out.WriteLine($"[{what}] {(text ?? string.Empty).Replace("\r", string.Empty).Replace("\n", "\\n")}");
            Console.Out.Flush();
            return Task.CompletedTask;
        }
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri) => OpenAsync(uri, BrowserLaunchMode.SystemPreferred);

        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            if (string.IsNullOrWhiteSpace(uri))
                throw new ArgumentNullException(nameof(uri));
            return Opened.Print(launchMode == BrowserLaunchMode.External ? "browser external" : "browser", new Uri(uri).AbsoluteUri);
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            if (string.IsNullOrWhiteSpace(uri))
                throw new ArgumentNullException(nameof(uri));
            return Opened.Print("launcher", new Uri(uri).AbsoluteUri);
        }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location, MapLaunchOptions options)
        {
            if (location == null)
                throw new ArgumentNullException(nameof(location));
            var where = string.Format(CultureInfo.InvariantCulture, "{0},{1}", location.Latitude, location.Longitude);
            return Opened.Print("map", $"{where} {options?.Name} (navigation {options?.NavigationMode})");
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentNullException(nameof(number));
            Opened.Print("phone", number);
        }
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message) =>
            Opened.Print("email", $"subject: {message?.Subject} | body: {message?.Body}");
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            return Opened.Print("share", $"title: {request.Title} | subject: {request.Subject} | text: {request.Text}");
        }

        public static Task RequestAsync(ShareFileRequest request)
        {
            if (request?.File == null)
                throw new ArgumentNullException(nameof(request));
            return Opened.Print("share", $"title: {request.Title} | file: {request.File.FullPath} ({request.File.ContentType})");
        }
    }
}
