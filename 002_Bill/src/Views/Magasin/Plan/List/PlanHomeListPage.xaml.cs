/*
 * Code-behind for a XAML-defined page based on ContentPageBase, whose only logic loads its XAML
 * layout when constructed.
 */
using System.Collections.Generic;
using Bill.Business.Models.Magasin.Plan;
using Bill.Business.Resources;
using Bill.Controls.Navigation;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Magasin.Plan.List
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlanHomeListView : ContentPageBase
    {
        public PlanHomeListView()
        {
            // Builds the page from its XAML; elements named there stay null until this call runs.
            InitializeComponent();
        }
    }
}
