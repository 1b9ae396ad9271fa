/*
 * Defines a modal page that passes false twice to its base constructor and then loads its XAML
 * layout.
 */
using Bill.Controls.Navigation;
using Bill.ViewModels.CreationFid;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using XamlMarkup = global::Xamarin.Forms.Xaml;

namespace Bill.Views.CreationFid
{
    public partial class PCEStepPageModal : ContentPageBaseModal
    {
        public PCEStepPageModal() : base(false, false)
        {
            // Builds the page's elements from its XAML markup.
            InitializeComponent();
        }
    }
}
