/*
 * Runs the login page: the binding context must be a LoginViewModel, whose card flag decides
 * whether the header layout shows and whether the back button acts as close. Focus moves to the
 * password entry when the view model sends a "FocusPassword" message or the first entry completes.
 * Focusing a text field collapses the header. When the view model flags email validation as
 * required, the credentials slide out left while the email view slides in.
 */
using System;
using System.Threading.Tasks;
using Bill.Controls.Navigation;
using Bill.Data;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Compte.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPageBaseModal
    {
        private LoginViewModel _fillFidelityCardViewModel;

        public LoginPage() : base (false, false)
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A context of another type throws here. The other handlers read this field, so it
            // must be set first.
            _fillFidelityCardViewModel = (LoginViewModel)BindingContext;

            AboveTextFieldLayout.IsVisible = _fillFidelityCardViewModel.ShowCardPart;
            BackButtonIsClose = !_fillFidelityCardViewModel.ShowCardPart;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            MessagingCenter.Subscribe<LoginViewModel>(this, "FocusPassword", FocusPassword);    
        }

        void FocusPassword(LoginViewModel obj)
        {
            FidelityCardPasswordEntry.Focus();
        }

        void Handle_Completed(object sender, EventArgs e)
        {
            FidelityCardPasswordEntry.Focus();
        }

        void TextFieldTextFocused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            AboveTextFieldLayout.IsVisible = false;
            // A zero height also frees the row's space, not just hiding its content.
            RowCollapsible.Height = new GridLength(0, GridUnitType.Absolute);
        }

        
        protected override void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.ViewModelPropertyChanged(sender, e);
            
            if (e.PropertyName == nameof(_fillFidelityCardViewModel.IsEmailInputPCERequired) && _fillFidelityCardViewModel.IsEmailInputPCERequired)
            {
                // Starting one page width to the right lets the email view enter as the
                // credentials leave by the same distance over 250 ms.
                LoginPCEValidationEmailView.TranslationX = Width;
                LoginPCEValidationEmailView.IsVisible = true;
                // The credentials are hidden only after both animations end, and the change is
                // posted to the UI thread.
                Task.WhenAll(
                    CredentialsPart.TranslateTo(-Width, 0, 250),
                    LoginPCEValidationEmailView.TranslateTo(0, 0, 250))
                .ContinueWith(task => Device.BeginInvokeOnMainThread(() => CredentialsPart.IsVisible = false));
            }
        }
    }
}
