/*
 * Code-behind for a XAML-compiled page built on ContentPageBase, whose constructor only builds its
 * controls from markup.
 */
using Bill.Business.Resources;
using Bill.Controls;
using Bill.Controls.Containers;
using Bill.Controls.Navigation;
using Bill.ViewModels.SAV;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.SAV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListDossiersPage : ContentPageBase
    {
        #region -- Constructor --

        public ListDossiersPage()
        {          
            #region -- Init XAML --
            
            // Loads the compiled XAML and creates its named controls, so it must run before any
            // code uses them.
            InitializeComponent();
            
            #endregion
        }
        #endregion
    }
}
