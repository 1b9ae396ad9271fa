using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.Business.Models.Prospectus.Catalogue
{
    /// <summary>
    /// Loads a catalogue's pages for the reader and keeps their images on the device, in a folder
    /// named by the catalogue's UniqueKey ("1234_5", which a cache wipe removes). Downloads run
    /// one at a time: the pages asked for the screen first, then those asked ahead. Each image
    /// downloaded is handed to the catalogue's page listener. It also keeps the catalogues read,
    /// most recent first, which survive a version wipe of the cache.
    /// </summary>
    public class ProspectusManager
    {
        public const string ReadingHistoryKey = "ProspectusReadingHistoryKey";

        /// <summary>
        /// The value is the quality asked of the server in the page address.
        /// </summary>
        public enum ImageQuality
        {
            Medium = 1,
            High = 2
        }

        /// <summary>
        /// A page image found on the device.
        /// </summary>
        public class ProspectusPageResult
        {
            public string ImagePath { get; set; }
            public ImageQuality ImageQuality { get; set; }
        }

        private class DownloadRequest
        {
            public ProspectusModel Prospectus { get; set; }
            public int PageNumber { get; set; }
            public ImageQuality Quality { get; set; }
        }

        private readonly object _lock = new object();
        private readonly LinkedList<DownloadRequest> _priorityRequests = new LinkedList<DownloadRequest>();
        private readonly LinkedList<DownloadRequest> _otherRequests = new LinkedList<DownloadRequest>();
        private CancellationTokenSource _cancellation = new CancellationTokenSource();
        private bool _isDownloading;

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

        /// <summary>
        /// Fills the catalogue from its details: the page address, the page shape and one page per
        /// page number with the products placed on it.
        /// </summary>
        public void Load(ProspectusModel prospectus, ProspectusDetailsResponse details)
        {
            prospectus.UrlPages = details.UrlPages;
            if (details.Largeur > 0 && details.Hauteur > 0)
            {
                prospectus.PageRatio = (double)details.Largeur / details.Hauteur;
            }
            prospectus.Pages = Enumerable.Range(1, Math.Max(details.PagesNumber, 0))
                .Select(number => new ProspectusPage(number, details.Pages?.FirstOrDefault(page => page.NumeroPage == number)?.Produits))
                .ToArray();
        }

        /// <summary>
        /// The best image of the page already on the device, or null when there is none; the page
        /// takes its quality.
        /// </summary>
        public Task<ProspectusPageResult> GetBestProspectusPageQuality(ProspectusModel prospectus, int pageNumber)
        {
            foreach (var quality in new[] { ImageQuality.High, ImageQuality.Medium })
            {
                var path = GetPagePath(prospectus, pageNumber, quality);
                if (File.Exists(path))
                {
                    var page = prospectus.Pages?.ElementAtOrDefault(pageNumber - 1);
                    if (page != null && page.CurrentImageQuality < quality)
                    {
                        page.CurrentImageQuality = quality;
                    }
                    return Task.FromResult(new ProspectusPageResult { ImagePath = path, ImageQuality = quality });
                }
            }
            return Task.FromResult<ProspectusPageResult>(null);
        }

        /// <summary>
        /// Asks for the page in each quality given, in that order, before any page asked ahead.
        /// </summary>
        public Task EnqueueDownloadAsync(ProspectusModel prospectus, int pageNumber, params ImageQuality[] qualities)
        {
            lock (_lock)
            {
                // The newest screen request goes first, its qualities kept in the order given.
                foreach (var quality in qualities.Reverse())
                {
                    _priorityRequests.AddFirst(new DownloadRequest { Prospectus = prospectus, PageNumber = pageNumber, Quality = quality });
                }
            }
            StartDownloading();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Asks ahead for the medium image of the page at this index (from 0); an index past the
        /// last page asks nothing.
        /// </summary>
        public Task AddNotPriorityRequestAsync(ProspectusModel prospectus, int pageIndex)
        {
            AddNotPriorityRequest(prospectus, pageIndex + 1);
            StartDownloading();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Asks ahead for the medium images of the first count pages (the mosaic shows them all).
        /// </summary>
        public void PreDownloadPages(ProspectusModel prospectus, int count)
        {
            for (var pageNumber = 1; pageNumber <= count; pageNumber++)
            {
                AddNotPriorityRequest(prospectus, pageNumber);
            }
            StartDownloading();
        }

        /// <summary>
        /// Drops every request waiting and stops the download in progress.
        /// </summary>
        public void StopDownloading()
        {
            lock (_lock)
            {
                _priorityRequests.Clear();
                _otherRequests.Clear();
                _cancellation.Cancel();
                _cancellation = new CancellationTokenSource();
            }
        }

        /// <summary>
        /// Removes the catalogue's page images from the device.
        /// </summary>
        public Task DeleteData(ProspectusModel prospectus)
        {
            var folder = GetFolder(prospectus);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            return Task.CompletedTask;
        }

        private void AddNotPriorityRequest(ProspectusModel prospectus, int pageNumber)
        {
            if (prospectus?.Pages == null || pageNumber < 1 || pageNumber > prospectus.Pages.Length
                || File.Exists(GetPagePath(prospectus, pageNumber, ImageQuality.Medium)))
            {
                return;
            }
            lock (_lock)
            {
                _otherRequests.AddLast(new DownloadRequest { Prospectus = prospectus, PageNumber = pageNumber, Quality = ImageQuality.Medium });
            }
        }

        private void StartDownloading()
        {
            lock (_lock)
            {
                if (_isDownloading)
                {
                    return;
                }
                _isDownloading = true;
            }
            Task.Run(DownloadAllAsync);
        }

        private async Task DownloadAllAsync()
        {
            while (true)
            {
                DownloadRequest request;
                CancellationToken cancellationToken;
                lock (_lock)
                {
                    var queue = _priorityRequests.Count > 0 ? _priorityRequests : _otherRequests;
                    if (queue.Count == 0)
                    {
                        _isDownloading = false;
                        return;
                    }
                    request = queue.First.Value;
                    queue.RemoveFirst();
                    cancellationToken = _cancellation.Token;
                }

                try
                {
                    await DownloadAsync(request, cancellationToken);
                }
                catch (Exception exception)
                {
                    Logger.WriteLog($"Prospectus page {request.PageNumber} of {request.Prospectus.UniqueKey} not downloaded: {exception}");
                }
            }
        }

        private async Task DownloadAsync(DownloadRequest request, CancellationToken cancellationToken)
        {
            var path = GetPagePath(request.Prospectus, request.PageNumber, request.Quality);
            if (!File.Exists(path))
            {
                var url = string.Format(request.Prospectus.UrlPages, request.PageNumber, (int)request.Quality);
                var bytes = await DependencyService.Get<HttpService>().Get(url, cancellationToken);
                if (bytes == null || cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                Directory.CreateDirectory(GetFolder(request.Prospectus));
                File.WriteAllBytes(path, bytes);
            }

            // The listener is told before the page takes the new quality: it keeps a page that
            // already shows the high-quality image as it is.
            request.Prospectus.PageListener?.PageDownloaded(request.PageNumber - 1, path, request.Quality == ImageQuality.High);
            var page = request.Prospectus.Pages?.ElementAtOrDefault(request.PageNumber - 1);
            if (page != null && page.CurrentImageQuality < request.Quality)
            {
                page.CurrentImageQuality = request.Quality;
            }
        }

        private static string GetFolder(ProspectusModel prospectus)
        {
            return Path.Combine(FileSystem.AppDataDirectory, prospectus.UniqueKey);
        }

        private static string GetPagePath(ProspectusModel prospectus, int pageNumber, ImageQuality quality)
        {
            return Path.Combine(GetFolder(prospectus), $"{pageNumber}_{(int)quality}.png");
        }
    }
}
