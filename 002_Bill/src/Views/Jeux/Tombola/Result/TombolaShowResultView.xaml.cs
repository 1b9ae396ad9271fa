using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Result
{
    [XamlFilePath("Views/Jeux/Tombola/Result/TombolaShowResultView.xaml")]
    public partial class TombolaShowResultView : ContentPageBase
    {
        public TombolaShowResultView()
        {
            // Builds the layout from the XAML; named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
