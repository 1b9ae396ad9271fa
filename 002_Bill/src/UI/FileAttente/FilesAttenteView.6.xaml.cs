using Bill.Controls.Images;
using Xamarin.Essentials;
using Xamarin.Forms;
using Bill.Services;
using Xamarin.Forms.Xaml;
using Bill.Controls.FilesAttente;
using Bill.Models.FileAttente;

namespace Bill.UI.FileAttente
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilesAttenteView : Controls.Navigation.TabContentView
    {

		/// <summary>
		/// Tab label shown by the tab navigation; the rows' tap command is looked up on this view's
		/// BindingContext, not on the row.
		/// </summary>
		public override string TabName => "Files d'attente";

        public FilesAttenteView()
        {
            InitializeComponent();
        }
    }
}
