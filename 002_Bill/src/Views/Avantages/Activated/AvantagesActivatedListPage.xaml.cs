/*
 * Code-behind for a XAML-compiled page deriving from ContentPageBase; it only loads its markup.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Avantages.Activated
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvantagesActivatedListPage : ContentPageBase
    {
        public AvantagesActivatedListPage()
        {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent ();
        }
    }
}
