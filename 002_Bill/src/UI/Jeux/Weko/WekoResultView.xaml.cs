/*
 * Code-behind for a tab content view whose layout is declared entirely in its paired XAML file.
 */
using Bill.Controls;
using Bill.Controls.Navigation;
using Bill.Data;
using Bill.Models.Jeux;
using Bill.Selector;
using Bill.UI.Jeux.Weko.Parts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Weko
{
    [XamlFilePath("UI/Jeux/Weko/WekoResultView.xaml")]
    public partial class WekoResultView : TabContentView {
        public WekoResultView() {
            // Builds the XAML-declared elements; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
