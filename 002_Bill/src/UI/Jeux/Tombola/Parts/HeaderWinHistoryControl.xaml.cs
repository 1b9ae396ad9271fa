/*
 * StackLayout header whose content comes entirely from its XAML; the constructor only loads that
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Parts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeaderWinHistoryControl : StackLayout
    {
        public HeaderWinHistoryControl()
        {
            InitializeComponent();
        }
    }
}
