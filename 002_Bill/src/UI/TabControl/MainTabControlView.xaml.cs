/*
 * Tabbed Xamarin.Forms page that exposes its most recently constructed instance through a static
 * property and lets callers add or remove views on its GridRoot grid.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.TabControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainTabControlView : PageWithTabControl
    {
        internal static MainTabControlView Current { get; private set; }

        public MainTabControlView()
        {
            // Set before InitializeComponent, so a newer instance replaces an older one here.
            Current = this;
            this.InitializeComponent();
        }

        internal void AddApplicationTopMostView(View view)
        {
            GridRoot.Children.Add(view);
        }

        internal void RemoveApplicationTopMostView(View view)
        {
            GridRoot.Children.Remove(view);
        }
    }
}
