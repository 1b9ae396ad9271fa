using Bill.Api;
using Bill.Api.Managers;
using Bill.Api.Response;
using Bill.Consent.ViewModels;
using Bill.Controls.Buttons;
using Bill.Controls.CardView;
using Bill.Controls.Menu;
using Bill.Controls.Navigation;
using Bill.Controls.Popup;
using Bill.Controls.Views;
using Bill.Models.Jeux;
using Bill.Models.Jeux.Play;
using Bill.Settings;
using Bill.UI.Account;
using Bill.UI.Navigation;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Result
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TombolaShowResultView : TabContentView
    {
    }
}
