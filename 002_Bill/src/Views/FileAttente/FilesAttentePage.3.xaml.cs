using Bill.Business.Models.FileAttente;
using Bill.Business.Resources;
using Bill.Common;
using Bill.Services.Navigation;
using Bill.ViewModels.FileAttente;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Bill.Controls.Navigation;

namespace Bill.Views.FileAttente
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FilesAttenteView : ContentPageBase
	{
		private DataTemplate CreateRayonTemplate()
		{
			// The factory runs once per row, so each row gets its own controls.
			return new DataTemplate(() =>
			{
				var grid = new Grid
				{
					HeightRequest = 60d,
					Style = (Style)FindTemplateResource("GridCellStyle"),
					BackgroundColor = Color.White
				};

				// A keyless style applies to every Label in this grid, keeping both texts black on
				// the white row.
				var labelStyle = new Style(typeof(Label));
				labelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
				grid.Resources.Add(labelStyle);

				var illustration = new Image
				{
					WidthRequest = 24d,
					HeightRequest = 24d,
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center
				};
				// Bound to the row's item; nameof ties the path to the property name.
				illustration.SetBinding(Image.SourceProperty, nameof(RayonFileAttente.RayonIllustration));
				grid.Children.Add(illustration);

				var nameLabel = new Label
				{
					VerticalTextAlignment = TextAlignment.Center,
					FontSize = (double)FindTemplateResource("FontSizeSubtitle1"),
					FontFamily = (string)FindTemplateResource("SemiBoldFont"),
					LineBreakMode = LineBreakMode.TailTruncation
				};
				Grid.SetColumn(nameLabel, 1);
				nameLabel.SetBinding(Label.TextProperty, nameof(RayonFileAttente.Name));
				grid.Children.Add(nameLabel);

				var statusLabel = new Label
				{
					LineHeight = (double)FindTemplateResource("LineHeightLarge"),
					VerticalOptions = LayoutOptions.Center,
					FontSize = (double)FindTemplateResource("FontSizeCaption")
				};
				Grid.SetColumn(statusLabel, 3);
				statusLabel.SetBinding(Label.TextProperty, nameof(RayonFileAttente.StatusText));
				grid.Children.Add(statusLabel);

				return grid;
			});
		}

		/// <summary>
		/// Page resources win over application ones; a key missing from both makes the application
		/// indexer throw.
		/// </summary>
		private object FindTemplateResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			return Application.Current.Resources[key];
		}
	}
}
