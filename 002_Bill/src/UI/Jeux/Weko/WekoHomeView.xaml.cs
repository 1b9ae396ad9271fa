using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Weko
{

    /// <summary>
    /// Accueil de la vue weko
    /// </summary>
	public partial class WekoHomeView : TabContentView
	{

        /// <summary>
        /// Constructeur de la vue
        /// </summary>
		public WekoHomeView ()
		{
			// appelle la méthode pour initialiser les composants XAML
			InitializeComponent ();
        }
	}
}
