/*
 * Shows or hides the HomeAvantages element according to the HomeViewModel's HasFidAndAvantage
 * flag, at construction and whenever RefreshContent is called.
 */
using Bill.Data;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Home
{
    [XamlFilePath("UI/Home/Shopping/Home_Shopping.xaml")]
    public partial class Home_Shopping : Grid
    {
        public Home_Shopping()
        {
            InitializeComponent();
            RefreshContent();
        }
        public void RefreshContent()
        {
            // A null or non-HomeViewModel binding context leaves visibility unchanged.
            if (!(BindingContext is HomeViewModel model)) return;
            HomeAvantages.IsVisible = model.HasFidAndAvantage;
        }
    }
}
