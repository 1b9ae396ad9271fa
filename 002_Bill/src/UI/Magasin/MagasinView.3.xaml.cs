using System.Diagnostics.CodeAnalysis;
using Bill.Controls.Navigation;
using Bill.Models.Magasin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Magasin
{
	public partial class MagasinView : TabContentView
	{
		#region Private methods

		private DataTemplate CreateHoraireExceptionelTemplate()
		{
			// The factory runs once per displayed item, so each item gets its own Label bound to
			// that item's HoraireExceptionelDisplay.
			return new DataTemplate(() =>
			{
				var label = new Label
				{
					VerticalOptions = LayoutOptions.Start
				};
				label.SetDynamicResource(Label.TextColorProperty, "TormeliaSecondaryColor");
				label.SetBinding(Label.TextProperty, nameof(Horaire.HoraireExceptionelDisplay));
				return label;
			});
		}

		private DataTemplate CreateCarburantTemplate()
		{
			return new DataTemplate(() =>
			{
				var grid = new Grid();
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				// Auto, star, Auto: the title column takes whatever width the swatch and price
				// leave.
				grid.ColumnDefinitions.Add(new ColumnDefinition());
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

				var colorBox = new BoxView
				{
					WidthRequest = 21d,
					HeightRequest = 21d,
					VerticalOptions = LayoutOptions.Center,
					CornerRadius = new CornerRadius(4)
				};
				colorBox.SetBinding(VisualElement.BackgroundColorProperty, nameof(Carburant.Color));
				// No column is set, so the swatch stays in column 0.
				grid.Children.Add(colorBox);

				var titleLabel = new Label
				{
					VerticalOptions = LayoutOptions.Center
				};
				Grid.SetColumn(titleLabel, 1);
				titleLabel.SetDynamicResource(Label.FontSizeProperty, "FontSizeBody1");
				titleLabel.SetDynamicResource(Label.FontFamilyProperty, "SemiBoldFont");
				titleLabel.SetBinding(Label.TextProperty, nameof(Carburant.Titre));
				grid.Children.Add(titleLabel);

				var priceLabel = new Label
				{
					VerticalOptions = LayoutOptions.Center,
					FontFamily = "EdouardBeta"
				};
				Grid.SetColumn(priceLabel, 2);
				priceLabel.SetDynamicResource(Label.FontSizeProperty, "FontSizeH6");
				priceLabel.SetDynamicResource(Label.TextColorProperty, "TormeliaPrimaryColor");
				// With Prix 1.85 this shows "1.85 €/L"; the decimal separator follows the current
				// culture.
				priceLabel.SetBinding(Label.TextProperty, nameof(Carburant.Prix), stringFormat: "{0} €/L");
				grid.Children.Add(priceLabel);

				return grid;
			});
		}

		#endregion
	}
}
