/*
 * Page built from its XAML that puts keyboard focus on the search entry whenever it appears.
 */
using Xamarin.Forms;

namespace Bill.Views.ListeMemo
{
    public partial class ListeMemoAddView : Controls.Navigation.ContentPageBase
    {
        public ListeMemoAddView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so returning to this page refocuses the search entry.
            SearchEntry.Focus();
        }
    }
}
