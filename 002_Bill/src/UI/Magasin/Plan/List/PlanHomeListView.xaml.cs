/*
 * Xamarin.Forms code-behind, compiled from XAML, whose constructor only loads the view's
 * markup-defined layout.
 */
using System.Collections.Generic;
using Bill.Data;
using Bill.Models.Magasin.Plan;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Magasin.Plan.List
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlanHomeListView
    {
        public PlanHomeListView()
        {
            // Builds the XAML-declared controls; skipping it leaves the view empty.
            InitializeComponent();
        }
    }
}
