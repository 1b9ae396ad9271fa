/*
 * A Grid defined by its paired compiled XAML, with no code-behind logic beyond loading that
 * markup.
 */
namespace Bill.UI.Jeux.Tombola.Cells
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WinTombolaHistoryThreePrizeCell : Grid
    {
        public WinTombolaHistoryThreePrizeCell()
        {
            // InitializeComponent must run before the view is used, since it builds every child
            // element declared in XAML.
            this.InitializeComponent();
        }
    }
}
