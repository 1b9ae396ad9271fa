/*
 * Xamarin.Forms page deriving from ContentPageBase, whose constructor only builds the layout
 * declared in its XAML.
 */
using Bill.Controls.Navigation;
using Bill.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.FileAttente
{
    public partial class FilesAttenteView : ContentPageBase
    {
        public FilesAttenteView()
        {
            InitializeComponent();
        }
    }
}
