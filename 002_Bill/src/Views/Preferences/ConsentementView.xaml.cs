/*
 * Code-behind for a scrolling view whose layout is declared in XAML and compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Bill.Business.Resources;

namespace Bill.Views.Preferences
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsentementView : ScrollView
    {
        public ConsentementView()
        {
            // Builds the controls declared in the paired XAML; without this call the view stays
            // empty.
            InitializeComponent();
        }
    }
}
