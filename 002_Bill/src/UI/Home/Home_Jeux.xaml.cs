/*
 * A Grid that requests the height given by HomeView.JeuxBlockSize, then loads its XAML-defined
 * content.
 */
using Xamarin.Forms;

using Bill.Models.Jeux;
using Bill.Infrastructure;
using Bill.Data;

namespace Bill.UI.Home
{
    public partial class Home_Jeux : Grid
    {
        public Home_Jeux()
        {
            this.HeightRequest = HomeView.JeuxBlockSize;
            this.InitializeComponent();
        }
    }
}
