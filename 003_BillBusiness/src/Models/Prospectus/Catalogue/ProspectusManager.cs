using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Services;

namespace Bill.Business.Models.Prospectus.Catalogue
{
    /// <summary>
    /// Keeps what the catalogue reader saves on the device: the catalogues read, most recent
    /// first, which survive a version wipe of the cache.
    /// </summary>
    public class ProspectusManager
    {
        public const string ReadingHistoryKey = "ProspectusReadingHistoryKey";

        /// <summary>
        /// Keys (with their stored type) that a version wipe of the cache must keep.
        /// </summary>
        public static Task<List<(string, Type)>> GetProspectusSavedsKeysAsync()
        {
            return Task.FromResult(new List<(string, Type)> { (ReadingHistoryKey, typeof(List<string>)) });
        }

        /// <summary>
        /// Puts the catalogue first in the reading history.
        /// </summary>
        public async Task UpdateReadingHistory(string uniqueKey)
        {
            var history = await CacheService.Current.GetDataIfExistAsync<List<string>>(ReadingHistoryKey) ?? new List<string>();
            history = new[] { uniqueKey }.Concat(history.Where(key => key != uniqueKey)).ToList();
            await CacheService.Current.AddDataAsync(ReadingHistoryKey, history);
        }
    }
}
