/*
 * Code-behind for a page deriving from ContentPageBase; constructing it builds the layout declared
 * in XAML.
 */
using System.Linq.Expressions;
using Bill.Business.Models.Magasin.Plan;
using Bill.Controls.Navigation;
using Bill.ViewModels.Magasin.Plan.List;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Magasin.Plan.List
{
    public partial class PlanItemsListView : ContentPageBase
    {
        public PlanItemsListView()
        {
            // Loads the paired XAML markup; fields for named elements stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}
