using Bill.Controls.Images;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.UI.Magasin
{
	public partial class MagasinView : Bill.Controls.Navigation.TabContentView
	{
		private sealed partial class he
		{
			internal object LoadDataTemplate()
			{
				Grid result = new Grid
				{
					HeightRequest = 60d
				};

				// This full-size button is added before the content grid so it sits underneath and
				// takes every tap on the row.
				Button button = new Button
				{
					BackgroundColor = Color.White,
					CornerRadius = 0,
					BorderWidth = 0d
				};
				// The row's BindingContext is the item, so the command is read from the named
				// page's own BindingContext, and "." passes the tapped item as its parameter.
				button.SetBinding(Button.CommandProperty, new Binding("BindingContext.GoToConceptCommand", source: FindReference("MagasinViewInstance")));
				button.SetBinding(Button.CommandParameterProperty, new Binding("."));
				result.Children.Add(button);

				// InputTransparent lets taps on the logo, name and chevron fall through to the
				// button below.
				Grid grid = new Grid
				{
					Padding = new Thickness(20d, 0d, 26d, 0d),
					ColumnSpacing = 10d,
					InputTransparent = true
				};
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				grid.ColumnDefinitions.Add(new ColumnDefinition());
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

				WebImage webImage = new WebImage
				{
					WidthRequest = 40d,
					HeightRequest = 40d,
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center
				};
				webImage.SetBinding(CachedImage.SourceProperty, new Binding("UrlLogo"));
				grid.Children.Add(webImage);

				Label label = new Label
				{
					VerticalOptions = LayoutOptions.Center
				};
				Grid.SetColumn(label, 1);
				label.FontSize = (double)FindResource("FontSizeSubtitle1");
				label.FontFamily = (string)FindResource("SemiBoldFont");
				label.SetBinding(Label.TextProperty, new Binding("DisplayedName"));
				grid.Children.Add(label);

				// The -30 side margins pull the separator out past the 20 and 26 padding so it
				// reaches the row edges.
				BoxView boxView = new BoxView
				{
					Margin = new Thickness(-30d, 0d),
					VerticalOptions = LayoutOptions.End
				};
				Grid.SetColumnSpan(boxView, 3);
				boxView.Style = (Style)FindResource("HorizontalBoxViewSeparatorStyle");
				grid.Children.Add(boxView);

				Image image = new Image
				{
					HeightRequest = 13d,
					Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("chevron_cta")
				};
				Grid.SetColumn(image, 2);
				grid.Children.Add(image);

				result.Children.Add(grid);
				return result;
			}

			private object FindReference(string name)
			{
				// The first name scope that knows the name wins; null means the command binding
				// has no source.
				foreach (object value in parentValues)
				{
					if (value is BindableObject bindable && NameScope.GetNameScope(bindable) is INameScope scope)
					{
						object found = scope.FindByName(name);
						if (found != null)
						{
							return found;
						}
					}
				}
				return null;
			}

			private object FindResource(string key)
			{
				foreach (object value in parentValues)
				{
					if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object resource))
					{
						return resource;
					}
				}
				// Used only when no parent element defines the key.
				return Application.Current.Resources[key];
			}
		}

		private sealed partial class hf
		{
			internal object[] parentValues;

			internal MagasinView root;
		}
	}
}
