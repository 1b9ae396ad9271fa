/*
 * Code-behind for a page derived from PageModal, built from compiled XAML markup with no behaviour
 * of its own.
 */
using Bill.Controls;
using Bill.Controls.Navigation;
using Bill.Data;
using Bill.Models.Budget;
using Bill.Tools;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Budget
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BudgetDashboardView : PageModal
    {
        public BudgetDashboardView() : base(false, false)
        {
            // Named XAML elements stay null until this call loads the markup.
            InitializeComponent();
        }

    }
}
