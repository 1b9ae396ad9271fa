// Stand-in for FFImageLoading.ImageService of the FFImageLoading package: downloads images for
// CachedImage and keeps them in a memory cache and a disk cache (a folder under local app data).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using FFImageLoading.Cache;

namespace FFImageLoading
{
    public class ImageService
    {
        static readonly Lazy<ImageService> _instance = new Lazy<ImageService>(() => new ImageService());

        public static ImageService Instance => _instance.Value;

        /// <summary>
        /// This memory cache holds raw bytes with no size limit or eviction, unlike FFImageLoading,
        /// whose memory cache is bounded and evicts entries.
        /// </summary>
        readonly ConcurrentDictionary<string, byte[]> _memoryCache = new ConcurrentDictionary<string, byte[]>();
        readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        ImageService()
        {
            DiskCachePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FFImageLoading");
        }

        public string DiskCachePath { get; }

        /// <summary>Bytes of the image at uri: from the caches cacheType names, else downloaded (tried
        /// 1 + retryCount times) and put in those caches.</summary>
        public async Task<byte[]> LoadAsync(Uri uri, CacheType cacheType, int retryCount, TimeSpan retryDelay)
        {
            var key = uri.AbsoluteUri;
            bool memory = cacheType == CacheType.Memory || cacheType == CacheType.All;
            bool disk = cacheType == CacheType.Disk || cacheType == CacheType.All;
            var file = Path.Combine(DiskCachePath, FileName(key));

            if (memory && _memoryCache.TryGetValue(key, out var cached))
                return cached;
            // Disk entries never expire in this stub, whereas the library's disk cache drops
            // entries older than its configured cache duration.
            if (disk && File.Exists(file))
            {
                var fromDisk = await File.ReadAllBytesAsync(file);
                if (memory)
                    _memoryCache[key] = fromDisk;
                return fromDisk;
            }

            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    var bytes = await _httpClient.GetByteArrayAsync(uri);
                    if (memory)
                        _memoryCache[key] = bytes;
                    if (disk)
                    {
                        Directory.CreateDirectory(DiskCachePath);
                        await File.WriteAllBytesAsync(file, bytes);
                    }
                    return bytes;
                }
                catch (Exception) when (attempt < retryCount)
                {
                    await Task.Delay(retryDelay);
                }
            }
        }

        public Task InvalidateCacheAsync(CacheType cacheType)
        {
            if (cacheType == CacheType.Memory || cacheType == CacheType.All)
                _memoryCache.Clear();

            if ((cacheType == CacheType.Disk || cacheType == CacheType.All) && Directory.Exists(DiskCachePath))
            {
                foreach (var file in Directory.GetFiles(DiskCachePath))
                    File.Delete(file);
            }

            return Task.CompletedTask;
        }

        static string FileName(string key)
            => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(key)));
    }
}
