/*
 * Code-behind whose constructor only builds this item view's layout declared in XAML.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Xamarin.Forms;

namespace Bill.Controls.ScrollableSelector
{
    public partial class ScrollableSelectorItemView
    {
        public ScrollableSelectorItemView()
        {
            InitializeComponent();
        }
    }
}
