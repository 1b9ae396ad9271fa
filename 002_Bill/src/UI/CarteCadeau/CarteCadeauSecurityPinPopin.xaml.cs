using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Data;
using Bill.Services;
using Bill.Services.Statistics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.CarteCadeau
{
    /// <summary>
    /// Pop up permettant à l'utilisateur d'entrer le code PIN de sa carte cadeau
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarteCadeauSecurityPinPopin : Controls.Navigation.PopupPageBase
    {
        public CarteCadeauSecurityPinPopin()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// ViewModel pour la vue qui demande à l'utilisateur d'entrer le code PIN de la carte cadeau
    /// </summary>
    public class CarteCadeauSecurityPinViewModel: PageViewModelBase
	{
        /// <summary>
        /// Evénement déclenché lorsque le code PIN est validé par l'utilisateur
        /// </summary>
        public event EventHandler<string> SecurityPinResult;

        private readonly string _carteCadeauNumber;
        private string _carteCadeauPassword;

        /// <summary>
        /// Mot de passe saisi par l'utilisateur pour sa carte cadeau
        /// </summary>
        public string CarteCadeauPassword
        {
            get => _carteCadeauPassword;
            set
            {
                _carteCadeauPassword = value;
                // Tells the Confirm button to re-check its rule on every keystroke; without this
                // it would keep the enabled state it had when the pop-up opened.
                ValidationCommand.ChangeCanExecute();
            }
        }

        /// <summary>
        /// Titre du code PIN à afficher sur la page
        /// </summary>
        public string Title => TextResources.CarteCadeau_VerificationCode_Titre;

        /// <summary>
        /// Commande validant le code PIN saisi par l'utilisateur
        /// </summary>
        public CommandAsync ValidationCommand { get; private set; }

        /// <summary>
        /// Description à afficher sur la page demandant à l'utilisateur de saisir le code PIN de sa carte cadeau
        /// </summary>
        public string Description => string.Format(TextResources.CarteCadeau_VerificationCode_Description, _carteCadeauNumber);

        public CarteCadeauSecurityPinViewModel(string carteCadeauNumber):
            base(StatisticsInfo.Modules.FirebaseCarteCadeau,
                BatchProxyService.TrackView.None)
        {
            // The number is shown to the user through the Description text.
            _carteCadeauNumber = carteCadeauNumber;

            ValidationCommand = new CommandAsync(ValidationAsync, CanValidateModification);
        }

        private bool CanValidateModification()            
        {
            // Confirm is allowed only for exactly four characters; null, empty or blank input
            // keeps it disabled.
            return !string.IsNullOrWhiteSpace(CarteCadeauPassword) 
                   && CarteCadeauPassword.Length == 4;
        }

        private async Task ValidationAsync()            
        {
            // The pop-up is closed first, so subscribers receive the code only after the close has
            // completed.
            await NavigationService.PopPopupAsync();

            // With no subscriber the code is simply dropped.
            SecurityPinResult?.Invoke(this, CarteCadeauPassword);
        }
	}
}
