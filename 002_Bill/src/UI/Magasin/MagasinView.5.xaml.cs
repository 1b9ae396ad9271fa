using Bill.Controls.Images;
using Bill.Controls.Navigation;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Magasin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MagasinView : TabContentView
    {
        public MagasinView()
        {
            InitializeComponent ();
        }

        /// <summary>
        /// The page resources are searched first, then the application's. Returns null if neither
        /// has the key.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        private DataTemplate CreatePartenaireItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var container = new Grid { HeightRequest = 60 };

                var button = new Button
                {
                    BackgroundColor = Color.White,
                    CornerRadius = 0,
                    BorderWidth = 0
                };
                // The source is this view, so the command comes from the screen's BindingContext
                // rather than the row's partner item.
                button.SetBinding(Button.CommandProperty, new Binding("BindingContext.GoToApplicationCommand", source: this));
                // "." passes the row's own partner item to the command.
                button.SetBinding(Button.CommandParameterProperty, new Binding("."));
                // The button is added first, so the content grid, sharing its cell, draws on top
                // of it.
                container.Children.Add(button);

                // InputTransparent lets taps on the logo, name and chevron pass through to the
                // button underneath.
                var content = new Grid
                {
                    Padding = new Thickness(20, 0, 26, 0),
                    ColumnSpacing = 10,
                    InputTransparent = true
                };
                content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                content.ColumnDefinitions.Add(new ColumnDefinition());
                content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var logo = new WebImage
                {
                    WidthRequest = 40,
                    HeightRequest = 40,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                logo.SetBinding(CachedImage.SourceProperty, "LogoImgURL");
                content.Children.Add(logo);

                var name = new Label { VerticalOptions = LayoutOptions.Center };
                Grid.SetColumn(name, 1);
                // This key must exist, because unboxing null to double throws.
                name.FontSize = (double)FindResource("FontSizeSubtitle1");
                name.FontFamily = (string)FindResource("SemiBoldFont");
                name.SetBinding(Label.TextProperty, "Name");
                content.Children.Add(name);

                // The -30 margin widens the divider beyond the 20 and 26 padding on each side, so
                // it spans the row's full width.
                var separator = new BoxView
                {
                    Margin = new Thickness(-30, 0),
                    VerticalOptions = LayoutOptions.End
                };
                Grid.SetColumnSpan(separator, 3);
                separator.Style = (Style)FindResource("HorizontalBoxViewSeparatorStyle");
                content.Children.Add(separator);

                var chevron = new Image
                {
                    HeightRequest = 13,
                    Source = "chevron_cta"
                };
                Grid.SetColumn(chevron, 2);
                content.Children.Add(chevron);

                container.Children.Add(content);
                return container;
            });
        }
    }
}
