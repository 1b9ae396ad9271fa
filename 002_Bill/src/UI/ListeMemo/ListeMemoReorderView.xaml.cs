/*
 * Code-behind for a compiled XAML modal page that only loads its markup, passing false for both
 * base constructor flags.
 */
using Bill.Controls;
using Bill.Controls.Navigation;
using Bill.Data;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.ListeMemo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListeMemoReorderView : PageModal
    {
        public ListeMemoReorderView() : base(false, false)
        {
            InitializeComponent();
        }
    }
}
