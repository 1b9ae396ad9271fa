/*
 * Code-behind for a tab content view whose layout comes entirely from its compiled XAML.
 */
using System.Collections.Generic;
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Controls.Images;

namespace Bill.UI.Magasin.Plan.List
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlanItemsListView : TabContentView
    {
        public PlanItemsListView()
        {
            // Named XAML elements exist only after this call.
            InitializeComponent();
        }
    }
}
