/*
 * A StackLayout whose child elements are built from its paired XAML markup by InitializeComponent.
 */
using Xamarin.Forms;

namespace Bill.Views.MaCarte
{
    public partial class FidelityCardSoldeView : StackLayout
    {
        public FidelityCardSoldeView()
        {
            InitializeComponent();
        }
    }
}
