using Xamarin.Forms;

namespace Bill.Controls.Navigation
{
    /// <summary>
    /// Page shown modally (NavigationService.PushModal) with the "ModalTemplate" navbar; its
    /// navbar back closes the modal. enableBackButton shows the back arrow, hideTopbar drops the
    /// navbar.
    /// </summary>
    public class PageModal : PageExtended
    {
        public PageModal(bool enableBackButton = true, bool hideTopbar = false)
        {
            HasBackButton = enableBackButton;
            IsNavBarHidden = hideTopbar;
            ApplyNavBarTemplate();
        }

        protected override bool IsModalPage => true;

        protected override string NavBarTemplateKey => "ModalTemplate";

        /// <summary>
        /// Gives the status bar the navbar's colour again, when this modal is back on top.
        /// </summary>
        public void UpddateStatusBarColor() => UpdateStatusBarColor();
    }
}
