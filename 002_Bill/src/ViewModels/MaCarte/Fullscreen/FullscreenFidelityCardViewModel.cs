/*
 * Full-screen view of the fidelity card, sharing the three-part number display with the card page.
 * It rebuilds the parts on each appearance from the reveal flag set by the opening page. It forces
 * full brightness while visible and restores normal brightness when it goes away; closing pops the
 * modal.
 */
using Bill.Business.Services.Abstract;
using Bill.Business.Services.Statistics;
using Xamarin.Forms;

namespace Bill.ViewModels.MaCarte.Fullscreen
{
    public class FullscreenFidelityCardViewModel : PageViewModelBase, CardNumberDisplayBuilder.IWithCardNumberViewModel
    {
        public string FidelityCardNumberDisplay => AppContext.Context.FidelityCardNumber ?? "0000000000000";

        public string CardNumberPart1
        {
            get => _cardNumberPart1;
            set => SetDataBoundProperty(ref _cardNumberPart1, value);
        }

        public string CardNumberPart2
        {
            get => _cardNumberPart2;
            set => SetDataBoundProperty(ref _cardNumberPart2, value);
        }

        public string CardNumberPart3
        {
            get => _cardNumberPart3;
            set => SetDataBoundProperty(ref _cardNumberPart3, value);
        }

        public bool IsShowingFidelityCardNumber
        {
            get => _isShowingFidelityCardNumber;
            set
            {
                // As on the card page, a changed value is copied to the shared context.
                if (SetDataBoundProperty(ref _isShowingFidelityCardNumber, value))
                {
                    AppContext.Context.IsShowingFidelityCardNumber = value;
                }
            }
        }

        public Command CloseModalCommand => new Command(CloseModal);

        public FullscreenFidelityCardViewModel() : base(StatisticsInfo.Modules.FidelityCard)
        {
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            DependencyService.Get<IBrightnessManagement>().ForceBrightnessFull();
            // Runs after the opener has set the flag in its object initializer, so the parts match
            // the card page's masked or revealed state.
            CardNumberDisplayBuilder.BuildCardNumbers(this);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            DependencyService.Get<IBrightnessManagement>().ForceBrightnessNormal();
        }

        private void CloseModal()
        {
            NavigationService.PopModal(false, false);
        }

        private string _cardNumberPart1;
        private string _cardNumberPart2;
        private string _cardNumberPart3;
        private bool _isShowingFidelityCardNumber;
    }
}
