using Bill.Utils.Helpers;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Coupons.Tabs
{
    /// <summary>
    /// Vue pour l'onglet ajout de l'écran coupons.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CouponsTabAddView : Grid
    {
        public CouponsTabAddView()
        {
            InitializeComponent();
        }

        #region Overrides

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (!(BindingContext is CouponsViewModel couponsViewModel))
                return;

            // Unsubscribing before subscribing keeps a single handler when the same view model is
            // assigned again, so one request never triggers several scrolls.
            couponsViewModel.OnMoveToHeaderAsked -= OnMoveToHeaderAsked;
            couponsViewModel.OnMoveToHeaderAsked += OnMoveToHeaderAsked;
        }

        #endregion

        #region Events

        /// <summary>
        /// Traitement sur l'ascenseur de View vers header.
        /// </summary>
        /// <param name="sender">Sender de l'événement mais useless</param>
        /// <param name="e">Paramètres de l'événement.</param>
        private void OnMoveToHeaderAsked(object sender, OnMoveToHeaderEventArgs e)
        {
            // Requests flagged OnCard are left to another view; this tab's list only scrolls for
            // the others.
            if (e.OnCard)
                return;

            // ScrollTo must run on the UI thread because the event can be raised from a background
            // thread; the item is centred with animation.
            ThreadHelper.InvokeOnUIThread(() => ListCoupons.ScrollTo(e.CouponHeaderItem, ScrollToPosition.Center, true),
                false);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Translation verticale de l'image du mode vide.
        /// </summary>
        /// <param name="targetHeight">Translation verticale à appliquer.</param>
        public void TranslateEmptyModeImage(double targetHeight)
        {
            // Replaces the previous offset rather than adding to it.
            EmptyModeImage.TranslationY = targetHeight;
        }

        #endregion
    }
}
