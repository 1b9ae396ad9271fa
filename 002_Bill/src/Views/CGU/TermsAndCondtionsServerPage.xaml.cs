/*
 * Code-behind for a page derived from ContentPageBase; all of its content comes from its compiled
 * XAML and it adds no logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Bill.Controls.Navigation;

namespace Bill.Views.CGU
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsAndCondtionsServerPage : ContentPageBase
    {
        #region Constructeur

        /// <summary>
        /// Constructeur
        /// </summary>
        public TermsAndCondtionsServerPage()
        {
            InitializeComponent();
        }

        #endregion
    }
}
