using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Settings
{
	[XamlFilePath("UI/Settings/SettingsView.xaml")]
	public partial class SettingsView : TabContentView
	{
		public SettingsView()
		{
			// Loads the XAML layout; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
