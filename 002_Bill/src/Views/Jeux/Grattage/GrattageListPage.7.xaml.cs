using Bill.Banner;
using Bill.Controls.Header;
using Bill.Controls.Navigation;
using Bill.Controls.Search;
using Bill.Controls.Tabs;
using Bill.Controls.Tap;
using Bill.Helpers;
using Bill.Pages;
using Bill.Resources;
using Bill.ViewModels.Jeux.Grattage;
using Bill.ViewModels.MonCompte;
using Bill.ViewModels.Popups;
using Business;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Grattage
{
    [XamlFilePath("Views/Jeux/Grattage/GrattageListPage.xaml")]
    public partial class GrattageListPage : ContentPageBase
    {
    }
}
