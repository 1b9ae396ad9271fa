/*
 * Code-behind for a view whose layout is declared in XAML.
 */
using Xamarin.Forms.Xaml;

namespace Bill.Views.Prospectus.Catalogue.Cells
{
    public partial class ProspectusCell
    {
        /// <summary>
        /// Loads the XAML markup and creates the elements it declares.
        /// </summary>
        public ProspectusCell() => InitializeComponent();
    }
}
