using System;
using System.Threading;
using System.Threading.Tasks;
using Bill.Business.Services.Statistics;
using Xamarin.Forms;

namespace Bill.ViewModels.WebContent
{
    /// <summary>
    /// A web page shown in the app (WebContentView): its address is given, or fetched by a provider
    /// when the screen appears. The view calls PageLoadedCommand each time a navigation ends.
    /// </summary>
    public abstract class WebContentViewModelBase : PageViewModelBase
    {
        private readonly Func<CancellationToken, Task<string>> _urlProvider;
        private readonly Action _onClosedAction;
        private string _url;
        private bool _canGoForward;

        protected WebContentViewModelBase(string url, string title, StatisticsInfo.Modules statisticsInfo = StatisticsInfo.Modules.None,
            string subtitle = null, bool canNavigate = true, Action onClosedAction = null, bool keepHistory = false)
            : this((Func<CancellationToken, Task<string>>)null, title, statisticsInfo, subtitle, canNavigate, onClosedAction, keepHistory)
        {
            _url = url;
        }

        protected WebContentViewModelBase(Func<CancellationToken, Task<string>> url, string title, StatisticsInfo.Modules statisticsInfo = StatisticsInfo.Modules.None,
            string subtitle = null, bool canNavigate = true, Action onClosedAction = null, bool keepHistory = false)
            : base(statisticsInfo)
        {
            _urlProvider = url;
            _onClosedAction = onClosedAction;
            Title = title;
            SubTitle = subtitle;
            CanNavigate = canNavigate;
            KeepHistory = keepHistory;
            PageLoadedCommand = new Command<object>(PageLoaded);
        }

        public string Url { get => _url; set => SetDataBoundProperty(ref _url, value); }

        public string Title { get; }

        public string SubTitle { get; }

        /// <summary>
        /// Shows the forward button of the navbar.
        /// </summary>
        public bool CanNavigate { get; }

        /// <summary>
        /// Keeps the screen in the tab's link history.
        /// </summary>
        public bool KeepHistory { get; }

        public bool CanGoForward { get => _canGoForward; set => SetDataBoundProperty(ref _canGoForward, value); }

        public Command<object> PageLoadedCommand { get; }

        public override async Task OnAppearingAsync()
        {
            if (Url == null && _urlProvider != null)
            {
                IsLoading = true;
                Url = await _urlProvider(ViewModelCancellationToken);
            }
        }

        private void PageLoaded(object sender)
        {
            IsLoaded = true;
            IsLoading = false;
            CanGoForward = (sender as WebView)?.CanGoForward ?? false;
        }

        /// <summary>
        /// Runs the action the opening screen gave for the page's closing.
        /// </summary>
        protected void OnClosed() => _onClosedAction?.Invoke();
    }
}
