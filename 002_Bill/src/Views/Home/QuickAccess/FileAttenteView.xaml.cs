using Bill.AttachedProperties;
using Bill.Business.Resources;
using Bill.ViewModels.Home;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Home.QuickAccess
{
    [XamlFilePath("Views/Home/QuickAccess/FileAttenteView.xaml")]
    public partial class FileAttenteView : Frame
    {
        /// <summary>
        /// Needs a HomeViewModel binding context; the full-card transparent button runs
        /// ShowFileAttenteCommand.
        /// </summary>
        public FileAttenteView() => InitializeComponent();
    }
}
