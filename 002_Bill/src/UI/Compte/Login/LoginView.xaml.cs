/*
 * Login page code-behind that shows the section above the text fields only when the view model's
 * ShowCardPart is set, collapses that section while a field has focus, and moves focus to the
 * password entry on entry completion or on a FocusPassword message.
 */
using System;
using Xamarin.Forms;

namespace Bill.UI.Compte.Login
{
	public partial class LoginView
	{
		public LoginView() : base(false, false)
		{
			InitializeComponent();
		}

		private LoginViewModel _fillFidelityCardViewModel;

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// The cast throws if the binding context is not a LoginViewModel; the stored reference
			// is read again on unfocus.
			_fillFidelityCardViewModel = (LoginViewModel)BindingContext;
			AboveTextFieldLayout.IsVisible = _fillFidelityCardViewModel.ShowCardPart;

			// The back button acts as close only when the card part is hidden.
			BackButtonIsClose = !_fillFidelityCardViewModel.ShowCardPart;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			MessagingCenter.Subscribe<LoginViewModel>(this, "FocusPassword", FocusPassword);
		}

		private void FocusPassword(LoginViewModel obj)
		{
			FidelityCardPasswordEntry.Focus();
		}

		private void Handle_Completed(object sender, EventArgs e)
		{
			FidelityCardPasswordEntry.Focus();
		}

		private void TextFieldTextFocused(object sender, FocusEventArgs e)
		{
			AboveTextFieldLayout.IsVisible = false;
			// A zero height collapses the row's space, not just its content; unfocus restores
			// Auto.
			RowCollapsible.Height = 0;
		}

		private void TextFieldTextUnfocused(object sender, FocusEventArgs e)
		{
			RowCollapsible.Height = GridLength.Auto;
			AboveTextFieldLayout.IsVisible = _fillFidelityCardViewModel.ShowCardPart;
		}
	}
}
