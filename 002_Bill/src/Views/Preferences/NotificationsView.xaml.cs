/*
 * Scrollable view whose content comes entirely from its compiled XAML markup, loaded in the
 * constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Preferences
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationsView : ScrollView
    {
        public NotificationsView()
        {
            InitializeComponent();
        }
    }
}
