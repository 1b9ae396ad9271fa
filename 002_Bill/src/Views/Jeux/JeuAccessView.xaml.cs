using System;
using Bill.ViewModels.Jeux;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux;

[XamlFilePath("Views/Jeux/JeuAccessView.xaml")]
public partial class JeuAccessView : Frame
{
	public JeuAccessView()
	{
		this.InitializeComponent();
	}

	private void GoToGameClicked(object sender, EventArgs e)
	{
		// The cast throws if BindingContext is not the JeuAccessItemViewModel that x:DataType
		// declares.
		JeuxAccessManager.GoToGame((JeuAccessItemViewModel)base.BindingContext);
	}
}
