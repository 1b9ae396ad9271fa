/*
 * A resource dictionary whose XAML-declared entries are compiled at build time and loaded when
 * constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Coupons.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CouponsStyles : ResourceDictionary
    {
        public CouponsStyles()
        {
            // Without this call the XAML-declared entries are never added to the dictionary.
            InitializeComponent();
        }
    }
}
