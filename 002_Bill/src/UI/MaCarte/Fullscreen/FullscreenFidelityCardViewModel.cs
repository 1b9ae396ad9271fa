/*
 * Shows the fidelity card full screen as a modal. When the page appears it forces screen
 * brightness to full and passes itself to CardNumberDisplayBuilder, which fills the three number
 * parts through the IWithCardNumberViewModel interface; when it disappears brightness returns to
 * normal. Changes to the show-number toggle are copied into App.AppContext, and closing pops the
 * modal through NavigationService.
 */
using System;
using Bill.Services;
using Bill.Services.Statistics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Services.Abstract;

namespace Bill.UI.MaCarte.Fullscreen
{
    public class FullscreenFidelityCardViewModel: PageViewModelBase, CardNumberDisplayBuilder.IWithCardNumberViewModel
    {
        string _cardNumberPart1;
        string _cardNumberPart2;
        string _cardNumberPart3;
        bool _isShowingFidelityCardNumber;

        public string FidelityCardNumberDisplay
        {
            get
            {
                // Falls back to a string of thirteen zeros when the app context holds no card
                // number.
                return App.AppContext.FidelityCardNumber ?? "0000000000000";
            }
        }

        public string CardNumberPart1
        {
            get
            {
                return _cardNumberPart1;
            }
            set
            {
                SetDataBoundProperty(ref _cardNumberPart1, value, false);
            }
        }

        public string CardNumberPart2
        {
            get
            {
                return _cardNumberPart2;
            }
            set
            {
                SetDataBoundProperty(ref _cardNumberPart2, value, false);
            }
        }

        public string CardNumberPart3
        {
            get
            {
                return _cardNumberPart3;
            }
            set
            {
                SetDataBoundProperty(ref _cardNumberPart3, value, false);
            }
        }

        public bool IsShowingFidelityCardNumber
        {
            get
            {
                return _isShowingFidelityCardNumber;
            }
            set
            {
                // App.AppContext is only written when SetDataBoundProperty reports that the value
                // actually changed.
                if (SetDataBoundProperty(ref _isShowingFidelityCardNumber, value, false))
                {
                    App.AppContext.IsShowingFidelityCardNumber = value;
                }
            }
        }

        public Command CloseModalCommand
        {
            get
            {
                // A new Command is created on every read, so two reads return two distinct
                // instances.
                return new Command(CloseModal);
            }
        }

        public FullscreenFidelityCardViewModel()
            : base(StatisticsInfo.Modules.FidelityCard, BatchProxyService.TrackView.None)
        {

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            DependencyService.Get<IBrightnessManagement>().ForceBrightnessFull();
            // Runs on every appearance, so the parts are rebuilt each time the modal is shown.
            CardNumberDisplayBuilder.BuildCardNumbers(this);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Undoes ForceBrightnessFull from OnAppearing; without it the screen would stay at
            // full brightness after the modal closes.
            DependencyService.Get<IBrightnessManagement>().ForceBrightnessNormal();
        }

        void CloseModal()
        {
            NavigationService.PopModal();
        }
    }
}
