using System.ComponentModel;
using Bill.Resources.Strings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Magasin 
{
    [XamlFilePath("UI/Magasin/MagasinView.xaml")]
    public partial class MagasinView : Controls.Navigation.TabContentView
    {
        private DataTemplate CreateSocialNetworkTemplate()
        {
            return new DataTemplate(() =>
            {
                var root = new Grid { HeightRequest = 60d };

                var button = new Button
                {
                    BackgroundColor = Color.White,
                    CornerRadius = 0,
                    BorderWidth = 0d
                };
                // The row's binding context is the list item, so the command is looked up on the
                // view's own BindingContext through source: this.
                button.SetBinding(Button.CommandProperty, new Binding("BindingContext.ReseauxSocialCommand", source: this));
                // Binding to "." passes the whole list item to the command as its parameter.
                button.SetBinding(Button.CommandParameterProperty, new Binding("."));
                root.Children.Add(button);

                // Added after the button so it draws on top, while the button still fills the row
                // as the tap target.
                var content = new Grid
                {
                    Padding = new Thickness(16d, 0d),
                    ColumnSpacing = 20d,
                    InputTransparent = true
                };
                content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                content.ColumnDefinitions.Add(new ColumnDefinition());

                var image = new Image
                {
                    WidthRequest = 25d,
                    HeightRequest = 25d,
                    VerticalOptions = LayoutOptions.Center
                };
                image.SetBinding(Image.SourceProperty, new Binding("Image"));
                content.Children.Add(image);

                var label = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontFamily = (string)GetStaticResource("SemiBoldFont"),
                    FontSize = (double)GetStaticResource("FontSizeSubtitle1"),
                    TextColor = (Color)GetStaticResource("TormeliaPrimaryColor")
                };
                Grid.SetColumn(label, 1);
                label.SetBinding(Label.TextProperty, new Binding("Description"));
                content.Children.Add(label);

                var separator = new BoxView
                {
                    Margin = new Thickness(-20d, 0d),
                    VerticalOptions = LayoutOptions.End,
                    Style = (Style)GetStaticResource("HorizontalBoxViewSeparatorStyle")
                };
                Grid.SetColumnSpan(separator, 2);
                content.Children.Add(separator);

                root.Children.Add(content);
                return root;
            });
        }

        /// <summary>
        /// Resources on this view take precedence over application resources; a key found in
        /// neither throws from the application dictionary.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
