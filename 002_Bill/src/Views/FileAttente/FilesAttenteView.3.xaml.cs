using Xamarin.Forms;

namespace Bill.Views.FileAttente
{
    public partial class FilesAttenteView : Controls.Navigation.ContentPageBase
    {
    }
}
