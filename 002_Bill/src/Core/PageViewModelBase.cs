using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill
{
    /// <summary>
    /// Base of every screen's view model. The view (TabContentView, PageExtended, ContentPageBase,
    /// PopupPageBase) calls OnAppearing and OnDisappearing; OnAppearing records the screen's
    /// statistics and then runs OnAppearingAsync. Parameters come from links (AddParameter) or from
    /// the screen that opens this one.
    /// </summary>
    public abstract class PageViewModelBase : ViewModelBase
    {
        private readonly StatisticsInfo.Modules _statisticModule;
        private readonly BatchProxyService.TrackView _trackView;

        private bool _isLoading;
        private bool _isLoaded;
        private bool _isRefreshing;
        private bool _noConnectionNoData;
        private CancellationTokenSource _viewModelCancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// A screen that records no statistics.
        /// </summary>
        protected PageViewModelBase() : this(StatisticsInfo.Modules.None)
        {
        }

        protected PageViewModelBase(StatisticsInfo.Modules module) : this(module, BatchProxyService.TrackView.None)
        {
        }

        protected PageViewModelBase(StatisticsInfo.Modules trackingModule, BatchProxyService.TrackView trackView = BatchProxyService.TrackView.None)
        {
            _statisticModule = trackingModule;
            _trackView = trackView;
            Parameters = new List<PageViewModelParameter>();
        }

        #region Properties

        /// <summary>The navigation of the app that made this view model (its one instance, registered by the App).</summary>
        public NavigationService NavigationService { get; } = DependencyService.Get<NavigationService>();

        /// <summary>
        /// Parameters given by a link or by the opening screen, in the order they were added.
        /// </summary>
        public List<PageViewModelParameter> Parameters { get; }

        /// <summary>
        /// Card status a link to this screen requires; set by ViewFactory when the view model is
        /// built from a link.
        /// </summary>
        public ViewFactory.CardStatus LinkCardStatusRequired { get; set; } = ViewFactory.CardStatus.All;

        public StatisticsInfo.Modules StatisticModule => _statisticModule;

        /// <summary>
        /// Name of the registered view of this view model, sent with the analytics events.
        /// </summary>
        public string ScreenName
        {
            get
            {
                var viewFactory = DependencyService.Get<ViewFactory>();
                try
                {
                    return viewFactory?.GetViewName(this);
                }
                catch (KeyNotFoundException)
                {
                    return null;
                }
            }
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetDataBoundProperty(ref _isLoading, value);
        }

        public bool IsLoaded
        {
            get => _isLoaded;
            set => SetDataBoundProperty(ref _isLoaded, value);
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetDataBoundProperty(ref _isRefreshing, value);
        }

        /// <summary>
        /// True when the screen has neither data to show nor a connection to fetch it.
        /// </summary>
        public bool NoConnectionNoData
        {
            get => _noConnectionNoData;
            set => SetDataBoundProperty(ref _noConnectionNoData, value);
        }

        /// <summary>
        /// Only full Internet access counts as connected.
        /// </summary>
        public bool IsNetworkConnected => Connectivity.NetworkAccess == NetworkAccess.Internet;

        /// <summary>
        /// True once a loyalty card is linked to the app.
        /// </summary>
        public bool HasAccount => !string.IsNullOrEmpty(AppContext.Context.FidelityCardNumber);

        /// <summary>
        /// Name of the current store, the subtitle most screens show.
        /// </summary>
        public string MagasinName => AppContext.Context.CurrentMagasin?.Name;

        /// <summary>
        /// Cancelled when the screen disappears for good; a new token is handed out afterwards.
        /// </summary>
        public CancellationToken ViewModelCancellationToken => _viewModelCancellationTokenSource.Token;

        /// <summary>
        /// False keeps the pending work running the next time the screen disappears (e.g. under a
        /// modal it opens); it is true again afterwards.
        /// </summary>
        protected bool CancelOperationsOnNextDisappearing { get; set; } = true;

        #endregion

        #region Parameters

        internal virtual void AddParameter(string key, string value)
        {
            Parameters.Add(new PageViewModelParameter(key, value));
        }

        #endregion

        #region Navigation events

        /// <summary>
        /// False blocks navigation to this screen (service in maintenance).
        /// </summary>
        public virtual bool CanAccessToService() => true;

        /// <summary>
        /// Records the screen (statistics, analytics, push tag), refreshes IsNetworkConnected and
        /// then runs OnAppearingAsync without waiting for it.
        /// </summary>
        public virtual void OnAppearing()
        {
            if (_viewModelCancellationTokenSource.IsCancellationRequested)
            {
                _viewModelCancellationTokenSource = new CancellationTokenSource();
            }

            // The connection may have changed while the screen was away.
            OnPropertyChanged(nameof(IsNetworkConnected));

            TrackScreen();
            TagViewOnAppearing();

            OnAppearingAsync().FireAndForget();
        }

        public virtual Task OnAppearingAsync() => Task.CompletedTask;

        /// <summary>
        /// Called once the view has been shown by the navigation.
        /// </summary>
        public virtual void OnNavigationCompleted()
        {
        }

        /// <summary>
        /// mustPersist is true when the screen only goes under another one in its tab; otherwise it
        /// leaves for good and its pending work is cancelled.
        /// </summary>
        public virtual void OnDisappearing(bool mustPersist = false)
        {
            if (!mustPersist && CancelOperationsOnNextDisappearing)
            {
                _viewModelCancellationTokenSource.Cancel();
            }
            CancelOperationsOnNextDisappearing = true;

            OnDisappearing();
            OnDisappearingAsync().FireAndForget();
        }

        protected virtual void OnDisappearing()
        {
        }

        protected virtual Task OnDisappearingAsync() => Task.CompletedTask;

        #endregion

        #region Tracking

        /// <summary>
        /// Records the screen again (e.g. once the card state the statistics carry has changed).
        /// </summary>
        protected void ResendStatistic() => TrackScreen();

        private void TrackScreen()
        {
            if (_statisticModule == StatisticsInfo.Modules.None)
            {
                return;
            }

            DependencyService.Get<StatisticsService>()?.AddStatistic(_statisticModule);
            DependencyService.Get<FirebaseStatisticService>()?.SendScreenView(_statisticModule, ScreenName);
        }

        /// <summary>
        /// Tags the view on the push SDK; PageViewModelCacheAware defers it until the data is
        /// loaded when asked to.
        /// </summary>
        protected virtual void TagViewOnAppearing()
        {
            TagView();
        }

        protected void TagView()
        {
            if (_trackView == BatchProxyService.TrackView.None)
            {
                return;
            }

            DependencyService.Get<BatchProxyService>()?.TagView(_trackView);
        }

        #endregion
    }
}
