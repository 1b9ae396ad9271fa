/*
 * Grid-based XAML view whose code-behind only forwards a corner radius to its inner shape.
 */
using Bill.Business.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Avantages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewAvantageIndicator : Grid
    {
        /// <summary>
        /// Write-only: each assignment goes straight to BowViewShape, and no value is kept here.
        /// </summary>
        public CornerRadius CornerRadius { set => BowViewShape.CornerRadius = value; }

        public NewAvantageIndicator()
        {
            InitializeComponent();
        }
    }
}
