/*
 * Code-behind for a resource dictionary whose entries are defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OneTrust.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommonStyle : ResourceDictionary
    {
        public CommonStyle()
        {
            // Without this call, the XAML-defined entries are never loaded into the dictionary.
            InitializeComponent();
        }
    }
}
