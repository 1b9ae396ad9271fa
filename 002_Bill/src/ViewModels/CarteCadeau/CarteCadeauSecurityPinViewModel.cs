/*
 * Popup that collects a gift card's security code. It closes itself and then raises
 * SecurityPinResult with the entered text. ValidationCommand is enabled only for a non-blank value
 * of exactly 4 characters. Description inserts the card number passed to the constructor.
 */
using Bill.Business.Resources;
using Bill.Business.Services.Statistics;
using Bill.Core.Commands;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.ViewModels.CarteCadeau
{
    public class CarteCadeauSecurityPinViewModel : PageViewModelBase
    {
        private readonly string _carteCadeauNumber;

        private string _carteCadeauPassword;

        public string CarteCadeauPassword
        {
            get => _carteCadeauPassword;
            set
            {
                _carteCadeauPassword = value;
                // CanExecute is re-evaluated on every change. This setter raises no
                // PropertyChanged.
                ValidationCommand.ChangeCanExecute();
            }
        }

        public string Title => TextResources.CarteCadeau_VerificationCode_Titre;

        public CommandAsync ValidationCommand { get; private set; }

        /// <summary>
        /// Cancel: closes the popup without raising a PIN.
        /// </summary>
        public Command ClosePopupCommand => new Command(() => NavigationService.PopPopupAsync());

        public string Description => string.Format(TextResources.CarteCadeau_VerificationCode_Description, _carteCadeauNumber);

        public event EventHandler<string> SecurityPinResult;

        private bool CanValidateModification()
        {
            // For example "1234" enables validation, while "123", "12345" or four spaces do not.
            return !string.IsNullOrWhiteSpace(CarteCadeauPassword) && CarteCadeauPassword.Length == 4;
        }

        public CarteCadeauSecurityPinViewModel(string carteCadeauNumber)
            : base(StatisticsInfo.Modules.FirebaseCarteCadeau)
        {
            _carteCadeauNumber = carteCadeauNumber;
            ValidationCommand = new CommandAsync(ValidationAsync, CanValidateModification);
        }

        private async Task ValidationAsync()
        {
            // The popup is popped before the event fires, so the subscriber's work starts once the
            // popup has closed.
            await NavigationService.PopPopupAsync();
            this.SecurityPinResult?.Invoke(this, CarteCadeauPassword);
        }
    }
}
