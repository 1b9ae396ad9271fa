/*
 * Code-behind for a ContentView whose constructor only loads its compiled XAML; it adds no
 * properties or behaviour of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace Bill.Controls.Containers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShadowContainer : ContentView
    {
        public ShadowContainer()
        {
            InitializeComponent();
        }
    }
}
