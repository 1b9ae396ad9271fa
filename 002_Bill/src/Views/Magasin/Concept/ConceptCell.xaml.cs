/*
 * A Xamarin.Forms grid cell whose inner content grid takes its padding from outside.
 */
namespace Bill.Views.Magasin.Concept {
    public partial class ConceptCell : global::Xamarin.Forms.Grid {
        /// <summary>
        /// Write-only; pads the inner GridContent, not the cell itself.
        /// </summary>
        public global::Xamarin.Forms.Thickness ContentPadding {
            set {
                GridContent.Padding = value;
            }
        }
        public ConceptCell() {
            InitializeComponent();
        }
    }
}
