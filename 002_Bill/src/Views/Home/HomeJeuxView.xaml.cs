using Bill.Business.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Home
{
    /// <summary>
    /// Page - Accueil - Section 'Jeux'
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeJeuxView : Grid
    {
        #region Constructeurs
        /// <summary>
        /// Initialise la vue
        /// </summary>
        public HomeJeuxView()
        {
            // Builds the XAML-declared header label and game list; the list's ItemsSource binds to
            // JeuAccessList on the HomeViewModel data context.
            InitializeComponent();
        }
        #endregion
    }
}
