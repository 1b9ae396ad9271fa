/*
 * Hosts content laid out in its XAML; the code only loads that markup when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Parts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameContainerControl : ContentView
    {
        public GameContainerControl()
        {
            InitializeComponent();
        }
    }
}
