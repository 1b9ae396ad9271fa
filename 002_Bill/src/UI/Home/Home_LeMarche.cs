/*
 * A Grid-based home view whose child layout comes from its XAML file, which the constructor loads
 * through InitializeComponent.
 */
using System.Runtime.CompilerServices;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml.Internals;

using Bill.Controls;
using Bill.Controls.Images;
using Bill.Converters;
using Bill.Data;
using Bill.UI.Marche.Styles;

namespace Bill.UI.Home
{
    [XamlFilePath("UI/Home/Home_LeMarche.xaml")]
    public partial class Home_LeMarche : Grid
    {
        public Home_LeMarche()
        {
            // Runs before InitializeComponent, so a HeightRequest set in the XAML would replace
            // this 300.
            HeightRequest = 300;
            InitializeComponent();
        }
    }
}
