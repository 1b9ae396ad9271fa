/*
 * Checks the loading order of a cache-aware page view model, using a subclass that records each
 * cache or server load and returns set answers. The cache is asked first in every case. With
 * LoadFromCacheThenServer the server follows whatever the cache returned; with
 * LoadFromCacheOrServer the server is asked only when the cache had nothing. After
 * OnAppearingAsync the view model must be loaded, not loading and not marked as having no
 * connection and no data. A refresh must ask only the server and then clear its refreshing flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Bill.Business.Services.Statistics;
using Xunit;

namespace Bill.Tests
{
    public class PageViewModelCacheAwareTests
    {
        // A view model takes the app's navigation when it is made: Forms is set up first, as in the app.
        public PageViewModelCacheAwareTests() => OneTrustTests.FormsTestPlatform.Init();

        private class RecordingViewModel : PageViewModelCacheAware
        {
            /// <summary>
            /// These are the results the two overrides return, fixed per test case.
            /// </summary>
            private readonly bool _cacheHasData;
            private readonly bool _serverHasData;

            public RecordingViewModel(LoadingMode loadingMode, bool cacheHasData, bool serverHasData)
                : base(loadingMode, StatisticsInfo.Modules.None)
            {
                _cacheHasData = cacheHasData;
                _serverHasData = serverHasData;
            }

            /// <summary>
            /// Records the order of the loads; the asserts join it with commas, for example
            /// "cache,server".
            /// </summary>
            public List<string> Calls { get; } = new List<string>();

            public override Task<bool> LoadDataFromCache()
            {
                Calls.Add("cache");
                return Task.FromResult(_cacheHasData);
            }

            public override Task<bool> LoadDataFromServer()
            {
                Calls.Add("server");
                return Task.FromResult(_serverHasData);
            }
        }

        [Theory]
        [InlineData(PageViewModelCacheAware.LoadingMode.LoadFromCacheThenServer, true, "cache,server")]
        [InlineData(PageViewModelCacheAware.LoadingMode.LoadFromCacheThenServer, false, "cache,server")]
        [InlineData(PageViewModelCacheAware.LoadingMode.LoadFromCacheOrServer, true, "cache")]
        [InlineData(PageViewModelCacheAware.LoadingMode.LoadFromCacheOrServer, false, "cache,server")]
        public async Task OnAppearingAsync_AsksTheCacheFirstAndTheServerAsTheModeSays(PageViewModelCacheAware.LoadingMode loadingMode, bool cacheHasData, string expectedCalls)
        {
            // The server always has data, so NoConnectionNoData is expected false in every case.
            var viewModel = new RecordingViewModel(loadingMode, cacheHasData, serverHasData: true);

            await viewModel.OnAppearingAsync();

            Assert.Equal(expectedCalls, string.Join(",", viewModel.Calls));
            Assert.True(viewModel.IsLoaded);
            Assert.False(viewModel.IsLoading);
            Assert.False(viewModel.NoConnectionNoData);
        }

        [Fact]
        public async Task RefreshCommand_AsksOnlyTheServer_AndEndsTheRefresh()
        {
            var viewModel = new RecordingViewModel(PageViewModelCacheAware.LoadingMode.LoadFromCacheThenServer, true, true);

            viewModel.RefreshCommand.Execute(null);
            // Execute returns void and cannot be awaited; Task.Yield lets the command's
            // asynchronous work carry on before the assertions.
            await Task.Yield();

            Assert.Equal("server", string.Join(",", viewModel.Calls));
            Assert.False(viewModel.IsRefreshing);
        }
    }
}
