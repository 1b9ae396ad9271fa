using Bill.Controls.Navigation;

namespace Bill.Views.Compte.ResetPassword
{
    /// <summary>
    /// Page de reset password (fidélité)
    /// </summary>
    public partial class ResetPasswordFidelityCardPage : ContentPageBaseModal
    {
        #region Life Cycle

        /// <summary>
        /// Constructeur
        /// </summary>
        public ResetPasswordFidelityCardPage() : base(false, false)
        {
            // Builds the XAML: the WebView shows only while IsLoaded, and Navigated runs
            // PageLoadedCommand.
            InitializeComponent();
        }

        #endregion
    }
}
