/*
 * Backs the fullscreen fidelity card modal: when the page appears it forces screen brightness to
 * full and loads the card number from the app context, and when the page disappears it restores
 * normal brightness.
 */
using System;
using Bill.Services;
using Bill.Services.Abstract;
using Bill.Services.Statistics;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.UI.Compte.Fullscreen
{
    public class FullscreenFidelityCardViewModel : PageViewModelBase
    {
        private string _fidelityCardNumber;
        public string FidelityCardNumber
        {
            get => _fidelityCardNumber;
            set => SetDataBoundProperty(ref _fidelityCardNumber, value);
        }

        /// <summary>
        /// Each read builds a new Command that pops the modal.
        /// </summary>
        public Command CloseModalCommand => new Command(CloseModal);

        public FullscreenFidelityCardViewModel() : base(StatisticsInfo.Modules.FirebaseCard, BatchProxyService.TrackView.None)
        {
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Full brightness lasts until OnDisappearing restores it.
            DependencyService.Get<IBrightnessManagement>().ForceBrightnessFull();
            // Re-read on every appearance, so a changed number is picked up.
            FidelityCardNumber = App.AppContext.FidelityCardNumber;
        }

        public override void OnDisappearing(bool mustPersist = false)
        {
            base.OnDisappearing(mustPersist);
            DependencyService.Get<IBrightnessManagement>().ForceBrightnessNormal();
        }

        private void CloseModal()
        {
            NavigationService.PopModal();
        }
    }
}
