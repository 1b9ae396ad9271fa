/*
 * Shows one gift card's barcode in a full-screen modal. Screen brightness is forced to full while
 * the modal is visible and set back to normal when it disappears. Card values are fixed at
 * construction; the parameterless constructor leaves them null, zero or false.
 */
using Bill.Business.Services.Abstract;
using Bill.Business.Services.Statistics;
using Xamarin.Forms;

namespace Bill.ViewModels.CarteCadeau
{
    public class CarteCadeauFullscreenViewModel : PageViewModelBase
    {
        public string Barcode { get; }

        public decimal SoldeOrigin { get; }

        public string FormattedCardNumber { get; }

        public bool IsCardNumberVisible { get; }

        /// <summary>
        /// A new Command is built each time the getter is read.
        /// </summary>
        public Command CloseModalCommand => new Command(CloseModal);

        public CarteCadeauFullscreenViewModel(string barcode, string formattedCardNumber, decimal soldeOrigin, bool isCardNumberVisible) : base(StatisticsInfo.Modules.FirebaseCarteCadeau)
        {
            Barcode = barcode;
            FormattedCardNumber = formattedCardNumber;
            SoldeOrigin = soldeOrigin;
            IsCardNumberVisible = isCardNumberVisible;
        }

        public CarteCadeauFullscreenViewModel() : base(StatisticsInfo.Modules.FirebaseCarteCadeau)
        {
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // Paired with ForceBrightnessNormal in OnDisappearing. Any path that hides the page
            // without OnDisappearing would leave brightness at full.
            DependencyService.Get<IBrightnessManagement>().ForceBrightnessFull();
        }

        private void CloseModal()
        {
            // Closes without animation.
            NavigationService.PopModal(animated: false);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            DependencyService.Get<IBrightnessManagement>().ForceBrightnessNormal();
        }
    }
}
