using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.FileAttente
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilesAttenteView : Bill.Controls.Navigation.TabContentView
    {
        public FilesAttenteView()
        {
            // Builds the compiled XAML, setting this tab's Content to the empty Grid.
            InitializeComponent();
        }
    }
}
