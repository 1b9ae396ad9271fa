/*
 * Code-behind for a StackLayout header whose constructor only loads its compiled XAML; it adds no
 * logic of its own.
 */
using Bill.Behaviors;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;
using Bill.ViewModels.Jeux.Tombola;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Parts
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
