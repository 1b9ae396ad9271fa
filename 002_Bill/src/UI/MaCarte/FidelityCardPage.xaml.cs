/*
 * Page code-behind whose constructor only loads its XAML-defined layout.
 */
using Bill.Controls.Navigation;

namespace Bill.UI.MaCarte
{
    public partial class FidelityCardPage : ContentPageBase
    {
        public FidelityCardPage() => InitializeComponent();
    }
}
