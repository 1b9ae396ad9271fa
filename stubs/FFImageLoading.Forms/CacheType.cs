// Stand-in for FFImageLoading.Cache.CacheType of the FFImageLoading package: which caches a download
// is kept in and which ImageService.InvalidateCacheAsync clears.
namespace FFImageLoading.Cache
{
    public enum CacheType
    {
        Memory,
        Disk,
        All,
        None,
    }
}
