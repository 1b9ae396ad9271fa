// Stand-in for Xamarin.Essentials.Preferences: values kept in preferences.json in
// FileSystem.AppDataDirectory, so they survive a restart of the app.
using System.Globalization;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly KeyValueFile Store = new KeyValueFile("preferences.json", false);

        public static bool ContainsKey(string key) => Store.TryGet(key, out _);

        public static void Remove(string key) => Store.Remove(key);

        public static void Clear() => Store.Clear();

        public static string Get(string key, string defaultValue) =>
            Store.TryGet(key, out var value) ? value : defaultValue;

        public static int Get(string key, int defaultValue) =>
            Store.TryGet(key, out var value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number)
                ? number
                : defaultValue;

        public static void Set(string key, string value)
        {
            // As on the device, setting null removes the key.
            if (value == null)
                Store.Remove(key);
            else
                Store.Set(key, value);
        }

        public static void Set(string key, int value) => Store.Set(key, value.ToString(CultureInfo.InvariantCulture));
    }
}
