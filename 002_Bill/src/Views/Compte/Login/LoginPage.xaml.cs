/*
 * Login modal page that takes its LoginViewModel from the binding context and adapts its layout to
 * it. It shows the section above the text fields only when the view model's ShowCardPart is set,
 * and collapses that section once a text field gets focus. Focus moves to the password entry on a
 * view model message or when an entry completes. When the view model flags that email input is
 * required, the credentials slide out left while the email validation view slides in.
 */
using System;
using System.Threading.Tasks;
using Bill.Business.Resources;
using Bill.Controls.Buttons;
using Bill.Controls.Form;
using Bill.Controls.Navigation;
using Bill.ViewModels.Compte.Login;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Button = Xamarin.Forms.Button;

namespace Bill.Views.Compte.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPageBaseModal
    {
        LoginViewModel _fillFidelityCardViewModel;
        public LoginPage() : base(false, false)
        {
            InitializeComponent();
        }
        
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The cast throws if the context is not a LoginViewModel, and ViewModelPropertyChanged
            // relies on this field being set.
            _fillFidelityCardViewModel = (LoginViewModel)BindingContext;
            AboveTextFieldLayout.IsVisible = _fillFidelityCardViewModel.ShowCardPart;
            BackButtonIsClose = !_fillFidelityCardViewModel.ShowCardPart;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            MessagingCenter.Subscribe<LoginViewModel>(this, "FocusPassword", other => FocusPassword(other));
        }


        void FocusPassword(LoginViewModel other)
        {
            FidelityCardPasswordEntry.Focus();
        }
        
        void Handle_Completed(object sender, EventArgs e)
        {
            FidelityCardPasswordEntry.Focus();
        }

        void TextFieldTextFocused(object sender, FocusEventArgs e)
        {
            AboveTextFieldLayout.IsVisible = false;
            // Setting the row height to 0 collapses the now hidden section.
            RowCollapsible.Height = 0;
        }

        protected override void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.ViewModelPropertyChanged(sender, e);
            
            if (e.PropertyName == nameof(_fillFidelityCardViewModel.IsEmailInputPCERequired) && _fillFidelityCardViewModel.IsEmailInputPCERequired)
            {
                // The view starts one page width off to the right so it can slide in.
                LoginPCEValidationEmailView.TranslationX = Width;
                LoginPCEValidationEmailView.IsVisible = true;
                // Both 250 ms slides run together, and the credentials hide only after both
                // finish.
                Task.WhenAll(new[] 
                {
                    CredentialsPart.TranslateTo(-Width, 0, 250),
                    LoginPCEValidationEmailView.TranslateTo(0, 0, 250)
                }).ContinueWith(task =>
                {
                    // The continuation may run off the UI thread, so the visibility change goes
                    // through the main thread.
                    Device.BeginInvokeOnMainThread(() => CredentialsPart.IsVisible = false);
                });
            }
        }
    }
}
