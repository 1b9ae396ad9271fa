/*
 * Modal page where a four-character password is typed and then confirmed. It listens to its view
 * model to switch both entries between masked and shown text, and it marks the confirmation entry
 * invalid when focus leaves it.
 */
using System;
using Bill.ViewModels.CreationFid;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.CreationFid
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PasswordStepPageModal
    {
        #region Attributes

        PasswordStepViewModel _passwordStepViewModel;

        #endregion
        #region Constructor

        public PasswordStepPageModal() : base(false, false)
        {
            InitializeComponent();
        }

        #endregion
        #region PageBase

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            _passwordStepViewModel = (PasswordStepViewModel)BindingContext;
            _passwordStepViewModel.AskPasswordModeChanged += _passwordStepViewModel_AskPasswordModeChanged;
        }

        #endregion
        #region Events

        private void _passwordStepViewModel_AskPasswordModeChanged(object sender, EventArgs e)
        {
            // Each event flips the current state rather than setting one, so the two entries stay
            // matched only if they start in the same mode.
            FisrtPasswordInput.IsPassword = !FisrtPasswordInput.IsPassword;
            ConfirmPasswordInput.IsPassword = !ConfirmPasswordInput.IsPassword;
        }

        private void ConfirmPasswordInput_Unfocused(object sender, FocusEventArgs e)
        {
            // This is an error only when both hold four characters that differ. For example,
            // "1234" and "1243" fail, while "12" and "1234" are not flagged.
            bool isError = (FisrtPasswordInput.Text.Length == 4 && ConfirmPasswordInput.Text.Length == 4 && FisrtPasswordInput.Text != ConfirmPasswordInput.Text);

            ConfirmPasswordInput.CustomValidation = !isError;
        }

        #endregion
    }
}
