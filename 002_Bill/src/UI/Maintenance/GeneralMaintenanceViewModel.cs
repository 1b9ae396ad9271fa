/*
 * Page view model that tells its creator when the page disappears, by calling the action passed to
 * its constructor.
 */
using System;
using Bill.Services.BatchProxyService;
using Bill.Services.Statistics;

namespace Bill.UI.Maintenance
{
    public class GeneralMaintenanceViewModel : PageViewModelBase
    {
        private Action _onCloseAction;
        public GeneralMaintenanceViewModel(Action onCloseAction) : base(StatisticsInfo.Modules.None, TrackView.None)
        {
            this._onCloseAction = onCloseAction;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The base handling runs first. The constructor's action must not be null.
            _onCloseAction.Invoke();
        }
    }
}
