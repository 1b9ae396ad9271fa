using Bill.Controls.Magasin.Concept;
using Bill.Controls.Navigation;
using Bill.Views.Popup;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Magasin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MagasinPage : ContentPageBase
    {
    }
}
