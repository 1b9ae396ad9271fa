/*
 * Modal page for the contact step that subscribes to its view model's FocusEmail event, so the
 * view model can move keyboard focus to the email control.
 */
using System;
using Bill.ViewModels.CreationFid;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.CreationFid
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContactStepPageModal : Controls.Navigation.ContentPageBaseModal
	{
		/// <summary>
		/// A direct cast, so a binding context of any other type throws InvalidCastException.
		/// </summary>
		private ContactStepViewModel ViewModel => (ContactStepViewModel)BindingContext;
        public ContactStepPageModal() : base(false, false)
        {
			InitializeComponent();
        }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
			ViewModel.FocusEmail += ViewModel_FocusEmail;
        }

        void ViewModel_FocusEmail(object sender, EventArgs e)
        {
			EmailControl.FocusOverride();
        }
    }
}
