/*
 * A Grid whose layout and content come from its paired XAML, compiled at build time; the
 * constructor only loads that markup.
 */
namespace Bill.UI.Jeux.Tombola.Cells
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WinHistoryTombolaOnePrizeCell : Grid
    {
        public WinHistoryTombolaOnePrizeCell()
        {
            this.InitializeComponent();
        }
    }
}
