using System.Threading.Tasks;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Core.Commands;

namespace Bill
{
    /// <summary>
    /// Page view model whose data comes from the cache and from the server. On appearing it asks
    /// LoadDataFromCache and LoadDataFromServer in the order its LoadingMode says; each returns
    /// true when it found data (and put it on screen).
    /// </summary>
    public abstract class PageViewModelCacheAware : PageViewModelBase
    {
        public enum LoadingMode
        {
            /// <summary>
            /// Shows the cached data at once, then always asks the server for fresh data.
            /// </summary>
            LoadFromCacheThenServer,

            /// <summary>
            /// Asks the server only when the cache had nothing.
            /// </summary>
            LoadFromCacheOrServer
        }

        private readonly LoadingMode _loadingMode;
        private readonly bool _trackViewOnLoaded;

        protected PageViewModelCacheAware(LoadingMode loadingMode, StatisticsInfo.Modules statisticModuleKey,
            BatchProxyService.TrackView tagview = BatchProxyService.TrackView.None, bool trackViewOnLoaded = false)
            : base(statisticModuleKey, tagview)
        {
            _loadingMode = loadingMode;
            _trackViewOnLoaded = trackViewOnLoaded;
        }

        /// <summary>
        /// Pull-to-refresh: reloads from the server only.
        /// </summary>
        public CommandAsync RefreshCommand => new CommandAsync(RefreshAsync);

        public abstract Task<bool> LoadDataFromCache();

        public abstract Task<bool> LoadDataFromServer();

        public override Task OnAppearingAsync() => LoadFromCacheAndServerAsync();

        /// <summary>
        /// IsLoading is on while nothing is shown yet. With no data from either side and no
        /// connection, NoConnectionNoData is set.
        /// </summary>
        private async Task LoadFromCacheAndServerAsync()
        {
            if (!IsLoaded)
            {
                IsLoading = true;
            }

            try
            {
                var hasData = await LoadDataFromCache();
                if (hasData)
                {
                    MarkLoaded();
                }

                if (_loadingMode == LoadingMode.LoadFromCacheThenServer || !hasData)
                {
                    if (IsNetworkConnected)
                    {
                        hasData |= await LoadDataFromServer();
                    }
                }

                NoConnectionNoData = !hasData && !IsLoaded && !IsNetworkConnected;
                MarkLoaded();

                if (_trackViewOnLoaded)
                {
                    TagView();
                }
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task RefreshAsync()
        {
            IsRefreshing = true;
            try
            {
                if (IsNetworkConnected)
                {
                    await LoadDataFromServer();
                }
            }
            finally
            {
                IsRefreshing = false;
            }
        }

        /// <summary>
        /// With trackViewOnLoaded the push tag waits for the end of the load instead of the
        /// appearing.
        /// </summary>
        protected override void TagViewOnAppearing()
        {
            if (!_trackViewOnLoaded)
            {
                base.TagViewOnAppearing();
            }
        }

        private void MarkLoaded()
        {
            IsLoaded = true;
            IsLoading = false;
        }
    }
}
