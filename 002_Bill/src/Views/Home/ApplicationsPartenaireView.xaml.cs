/*
 * A StackLayout whose content comes from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Home
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplicationsPartenaireView : StackLayout
    {        
        public ApplicationsPartenaireView()
        {
            // Builds the children declared in the XAML; without this call the layout stays empty.
            InitializeComponent();            
        }
    }    
}
