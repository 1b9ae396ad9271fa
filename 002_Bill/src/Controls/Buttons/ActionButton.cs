/*
 * Builds a tappable tile in code: a centred 40 by 40 image above a label, stacked in a white Grid
 * and bound to this control's Image and Text properties. Taps go to a TapGestureRecognizer on the
 * Grid, whose handler runs Command. IsEnabled drives both the faded look and whether a tap does
 * anything.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Bill.Controls.Buttons
{
    /// <summary>
    /// A tile button: an icon (Image, a resource name) over its text; a tap runs Command. A
    /// disabled button is shown faded.
    /// </summary>
    public class ActionButton : Grid
    {
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(string), typeof(ActionButton));
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ActionButton));
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ActionButton));

        public ActionButton()
        {
            Padding = new Thickness(0, 14);
            BackgroundColor = Color.White;

            var image = new Image { WidthRequest = 40, HeightRequest = 40, HorizontalOptions = LayoutOptions.Center };
            image.SetBinding(Xamarin.Forms.Image.SourceProperty, new Binding(nameof(Image), source: this));

            var label = new Label { HorizontalTextAlignment = TextAlignment.Center };
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            // The label takes the app-wide primary colour resource once, at construction. Without
            // that resource it keeps the Label default colour, and later changes to the resource
            // are not picked up.
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue("TormeliaPrimaryColor", out var primaryColor))
            {
                label.TextColor = (Color)primaryColor;
            }

            // InputTransparent on the inner stack lets taps on the image or the text pass through
            // to the Grid's recognizer.
            Children.Add(new StackLayout { HorizontalOptions = LayoutOptions.Center, InputTransparent = true, Children = { image, label } });
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTapped) });
        }

        public string Image
        {
            get => (string)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == IsEnabledProperty.PropertyName)
            {
                // Only IsEnabled changes fade the tile: 0.4 opacity when disabled, 1 when enabled.
                // A command whose CanExecute is false leaves the tile fully opaque.
                Opacity = IsEnabled ? 1 : 0.4;
            }
        }

        private void OnTapped()
        {
            // The command receives null for both CanExecute and Execute, since the tile has no
            // parameter property. IsEnabled is checked here as well, so a disabled tile ignores
            // taps whatever its command reports.
            if (IsEnabled && Command?.CanExecute(null) == true)
            {
                Command.Execute(null);
            }
        }
    }
}
