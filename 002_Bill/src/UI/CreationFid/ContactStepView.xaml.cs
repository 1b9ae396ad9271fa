/*
 * Code-behind for a modal contact step page that moves keyboard focus to the email field whenever
 * its view model raises its email-focus event.
 */
using System;
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.CreationFid
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactStepView : PageModal
    {
        public ContactStepView() : base(false, false)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast throws if the binding context is not a ContactStepViewModel.
        /// </summary>
        private ContactStepViewModel ViewModel => (ContactStepViewModel)BindingContext;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The binding context must already be a non-null ContactStepViewModel here.
            ViewModel.FocusEmail += ViewModel_FocusEmail;
        }

        void ViewModel_FocusEmail(object sender, EventArgs e)
        {
            EmailControl.FocusOverride();
        }
    }
}
