// Stand-in for Xamarin.Essentials.SecureStorage: values kept in securestorage.json in
// FileSystem.AppDataDirectory, a file only its owner may read (no key store on this machine).
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static readonly KeyValueFile Store = new KeyValueFile("securestorage.json", true);

        public static Task<string> GetAsync(string key) =>
            Task.FromResult(Store.TryGet(key, out var value) ? value : null);

        public static Task SetAsync(string key, string value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            Store.Set(key, value);
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => Store.Remove(key);
    }
}
