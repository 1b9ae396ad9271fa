/*
 * Backs a maintenance popup whose close command pops the popup; the action given at construction
 * runs every time the page disappears.
 */
using Bill.Business.Services.Statistics;
using System;
using Xamarin.Forms;

namespace Bill.ViewModels.Maintenance
{
    public class GeneralMaintenanceViewModel : PageViewModelBase
    {
        private Action _onCloseAction;

        public GeneralMaintenanceViewModel(Action onCloseAction) : base(trackingModule: StatisticsInfo.Modules.None)
        {
            _onCloseAction = onCloseAction;
        }

        public Command ClosePopupCommand => new Command(() => NavigationService.PopPopupAsync());

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Invoke throws if the constructor received a null action.
            _onCloseAction.Invoke();
        }
    }
}
