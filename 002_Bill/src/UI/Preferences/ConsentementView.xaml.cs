/*
 * Scrollable view whose content is built entirely from its associated XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Preferences
{
    [XamlFilePath("UI/Preferences/ConsentementView.xaml")]
    public partial class ConsentementView : ScrollView
    {
        public ConsentementView()
        {
            // Loads the XAML content; named elements are usable only after this call.
            InitializeComponent();
        }
    }
}
