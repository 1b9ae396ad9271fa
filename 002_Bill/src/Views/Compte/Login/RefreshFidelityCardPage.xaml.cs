using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Controls.Navigation;
using Bill.ViewModels.Compte.Login;

namespace Bill.Views.Compte.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RefreshFidelityCardPage : ContentPageBaseModal { public RefreshFidelityCardPage() : base(false, false) => InitializeComponent(); }
}
