/*
 * Defines a popup page whose content comes entirely from its compiled XAML markup.
 */
using Bill.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JeuxReglementView : Controls.Navigation.PopupPageBase
    {
        public JeuxReglementView()
        {
            // Builds the page from its XAML, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
