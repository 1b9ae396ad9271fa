/*
 * Code-behind for a Grid that watches its web view's navigations: a URL containing the custom
 * scheme is cancelled, the modal is closed, and the link then goes to the navigation service.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Bill.Services;

namespace Bill.Views.CGU
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsAndCondtionsView : Grid
    {
        #region Constructeur

        /// <summary>
        /// Constructeur
        /// </summary>
        public TermsAndCondtionsView()
        {
            InitializeComponent();
        }

        #endregion

        #region Private method
        private void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Any other URL loads normally in the web view.
            if (e.Url.Contains("tormeliaheyo://"))
            {
                var navigationService = DependencyService.Get<NavigationService>();

                // Cancelling stops the web view from trying to load the custom-scheme URL itself.
                e.Cancel = true;
                navigationService.PopModal(false, true, () =>
                {
                    navigationService.NavigateFromLink(e.Url.ToString());
                });
            }
        }

        #endregion
    }
}
