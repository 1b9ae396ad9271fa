using System;
using Bill.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.Controls.Containers
{
    /// <summary>
    /// Header and margin handling in UpdateViewOnCollapsibleHeaderDefined assume an existing Header
    /// is a Grid; any other header type makes the cast throw.
    /// </summary>
    public class CollectionViewExtended : CollectionView, ICollapsibleControlTrigger
    {
        public bool GotRefreshView { get; set; }
        public Func<double> GetScrollYFunc { private get; set; }
        /// <summary>
        /// Reads 0 until GetScrollYFunc is set.
        /// </summary>
        public double ScrollY => GetScrollYFunc?.Invoke() ?? 0;

        public event EventHandler<double> OnContentScroll;

        /// <summary>
        /// Raised by BringCellToFront for the platform list, which draws that cell above the
        /// others (a cell sliding out during its animation).
        /// </summary>
        public event EventHandler<View> CellBroughtToFront;

        /// <summary>
        /// Raised each time the list is laid out with a size, so a page can scroll to an item
        /// once the items are on screen.
        /// </summary>
        public event EventHandler Rendered;

        protected override void OnSizeAllocated(double width, double height) {
            base.OnSizeAllocated(width, height);
            if (width > 0 && height > 0)
                Rendered?.Invoke(this, EventArgs.Empty);
        }

        public CollectionViewExtended() {
            Scrolled += ListViewExtended_Scrolled;
        }

        public void BringCellToFront(View cell) {
            CellBroughtToFront?.Invoke(this, cell);
        }

        public void ListViewExtended_Scrolled(object sender, ItemsViewScrolledEventArgs e) {
            var offset = (double) e.VerticalOffset;
            OnContentScroll?.Invoke(this, offset);
        }

        public void UpdateViewOnCollapsibleHeaderDefined(double headerHeight) {
            // Ajout d'un header avec la bonne dimension
            if (Header != null) {
                ((Grid) Header).HeightRequest = headerHeight; 
            }
            else {
                // An empty spacer of the header's height; with the negative top margin below, the
                // first item starts just under the collapsing header.
                Header = new Grid {
                    HeightRequest = headerHeight
                };
            }
            
            // Ajout d'une marge negative en haut pour simuler la translation
            if (GotRefreshView) 
                this.GetContainingView<RefreshView>().Margin = new Thickness(Margin.Left, -headerHeight, Margin.Right, Margin.Bottom);
            else
                Margin = new Thickness(Margin.Left, -headerHeight, Margin.Right, Margin.Bottom);
        }
    }
}
