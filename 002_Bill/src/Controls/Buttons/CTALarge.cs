/*
 * Builds a tappable, full-width row with an optional icon, a label and a trailing chevron, laid
 * out in a five-column grid over a one-unit bottom border. Bindable properties hold the public
 * state, and each property's changed callback pushes its new value straight into the private child
 * views. The constructor runs while every property still holds its default, so it lays out the
 * default look. Values set later, from XAML or bindings, reach the children only through those
 * callbacks. A tap anywhere on the row is forwarded to the bound Command.
 */
using Bill.Controls.Images;
using System;
using Xamarin.Forms;

namespace Bill.Controls.Buttons
{
    public class CTALarge : Grid
    {
        /// <summary>
        /// Holds the command run on tap; it has no changed callback because CTATapped reads it only
        /// when a tap happens.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(
                "Command",
                typeof(Command),
                typeof(CTALarge),
                default(Command));

        public Command Command
        {
            get { return (Command)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// The icon is shown only while this is non-empty; ImageChanged keeps the icon's visibility
        /// and source in step with it.
        /// </summary>
        public static readonly BindableProperty ImageNameProperty =
            BindableProperty.Create(
                "ImageName",
                typeof(string),
                typeof(CTALarge),
                "",
                propertyChanged: ImageChanged);

        public string ImageName
        {
            get { return (string)GetValue(ImageNameProperty); }
            set { SetValue(ImageNameProperty, value); }
        }

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(
                "Text",
                typeof(string),
                typeof(CTALarge),
                "",
                propertyChanged: TextChanged);

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Only Left and Right are used, as the fixed widths of the outer columns 0 and 4; Top and
        /// Bottom have no effect.
        /// </summary>
        public static readonly BindableProperty HorizontalControlPaddingProperty =
            BindableProperty.Create(
                "HorizontalControlPadding",
                typeof(Thickness),
                typeof(CTALarge),
                new Thickness(20, 0, 32, 0),
                propertyChanged: LeftMarginControlChanged);

        public Thickness HorizontalControlPadding
        {
            get { return (Thickness)GetValue(HorizontalControlPaddingProperty); }
            set { SetValue(HorizontalControlPaddingProperty, value); }
        }

        /// <summary>
        /// Applied as the label's left margin, so it sets the gap between the icon column and the
        /// text.
        /// </summary>
        public static readonly BindableProperty ImageTextSpacingProperty =
            BindableProperty.Create(
                "ImageTextSpacing",
                typeof(double),
                typeof(CTALarge),
                12.0,
                propertyChanged: LeftTextMarginChanged);

        public double ImageTextSpacing
        {
            get { return (double)GetValue(ImageTextSpacingProperty); }
            set { SetValue(ImageTextSpacingProperty, value); }
        }

        public static readonly BindableProperty IsTextUpperProperty =
            BindableProperty.Create(
                "IsTextUpper",
                typeof(bool),
                typeof(CTALarge),
                false,
                propertyChanged: IsTextUpperChanged);
        /// <summary>
        /// Rebuilds the shown text from the current Text, so toggling works both ways: with Text
        /// "Pay now", true shows "PAY NOW" and false shows "Pay now" again.
        /// </summary>
        private static void IsTextUpperChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cta = bindable as CTALarge;
            cta._text.Text = cta.IsTextUpper ? cta.Text?.ToUpper() : cta.Text;
        }

        public bool IsTextUpper
        {
            get { return (bool)GetValue(IsTextUpperProperty); }
            set { SetValue(IsTextUpperProperty, value); }
        }

        public static readonly BindableProperty PaintBackgroundColorProperty =
            BindableProperty.Create(
                "PaintBackgroundColor",
                typeof(Color),
                typeof(CTALarge),
                Color.White,
                propertyChanged: PaintBackgroundColorChanged);

        public Color PaintBackgroundColor
        {
            get { return (Color)GetValue(PaintBackgroundColorProperty); }
            set { SetValue(PaintBackgroundColorProperty, value); }
        }

        /// <summary>
        /// Transparent works as "not set": the chevron then follows ForegroundColor, both in the
        /// constructor and in ForegroundColorChanged.
        /// </summary>
        public static readonly BindableProperty ChevronForegroundColorProperty =
            BindableProperty.Create(
                "ChevronForegroundColor",
                typeof(Color),
                typeof(CTALarge),
                Color.Transparent,
                propertyChanged: ChevronForegroundColorChanged);

        public Color ChevronForegroundColor
        {
            get { return (Color)GetValue(ChevronForegroundColorProperty); }
            set { SetValue(ChevronForegroundColorProperty, value); }
        }

        /// <summary>
        /// The default is read from application resources when the type is initialized, so
        /// Application.Current and its "TormeliaPrimaryColor" entry must exist before this class is
        /// first used.
        /// </summary>
        public static readonly BindableProperty ForegroundColorProperty =
            BindableProperty.Create(
                "ForegroundColor",
                typeof(Color),
                typeof(CTALarge),
                (Color)Application.Current.Resources["TormeliaPrimaryColor"],
                propertyChanged: ForegroundColorChanged);

        public Color ForegroundColor
        {
            get { return (Color)GetValue(ForegroundColorProperty); }
            set { SetValue(ForegroundColorProperty, value); }
        }

        public static readonly BindableProperty DisplayDisclosureProperty =
            BindableProperty.Create(
                nameof(DisplayDisclosure),
                typeof(bool),
                typeof(CTALarge),
                true,
                BindingMode.OneWay,
                null, DisplayDisclosureChanged);

        public bool DisplayDisclosure
        {
            get { return (bool)GetValue(DisplayDisclosureProperty); }
            set { SetValue(DisplayDisclosureProperty, value); }
        }

        /// <summary>
        /// Private child views that the static changed callbacks reach through the bindable
        /// instance.
        /// </summary>
        private readonly ImageExtended _image;
        private readonly Label _text;
        private readonly ImageExtended _imageDisclosure;

        public CTALarge()
        {
            _image = new ImageExtended();
            _text = new Label();
            _imageDisclosure = new ImageExtended();

            ColumnSpacing = 0;
            HeightRequest = 60;

            // Columns are left padding, icon (Auto), text (Star, takes the remaining width),
            // chevron (Auto) and right padding. With the default padding, the outer columns are 20
            // and 32 wide.
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = new GridLength(HorizontalControlPadding.Left, GridUnitType.Absolute) },
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) },
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) },
                new ColumnDefinition { Width = new GridLength(HorizontalControlPadding.Right, GridUnitType.Absolute) }
            };
            BackgroundColor = PaintBackgroundColor;
            // The recognizer has no CommandParameter, so CTATapped receives null and forwards that
            // to Command.
            GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(CTATapped) });

            // ImageName is still the empty default here, so this branch is skipped; a real icon is
            // loaded later by ImageChanged.
            if (!string.IsNullOrEmpty(ImageName))
            {
                 _image.Source = ImageSource.FromResource(ImageName, default(System.Reflection.Assembly));              
            }
            _image.TintColor = ForegroundColor;
            _image.HeightRequest = 28;
            _image.WidthRequest = 28;
            _image.HorizontalOptions = LayoutOptions.Center;
            _image.VerticalOptions = LayoutOptions.Center;
            _image.IsVisible = !string.IsNullOrEmpty(ImageName);
            Grid.SetColumn(_image, 1);
            Children.Add(_image);

            // With the defaults (empty Text, IsTextUpper false), the label starts empty and
            // TextChanged fills it in later.
            if (!string.IsNullOrEmpty(Text) && IsTextUpper)
            {
                _text.Text = Text.ToUpper();
            }
            _text.Margin = new Thickness(ImageTextSpacing, 0, 0, 0);
            _text.HorizontalOptions = LayoutOptions.Start;
            _text.HorizontalTextAlignment = TextAlignment.Start;
            _text.TextColor = ForegroundColor;
            // Font size and family are looked up in application resources, so those keys must be
            // present when the control is created.
            _text.FontSize = (double)Application.Current.Resources["FontSizeBody1"];
            _text.FontFamily = (string)Application.Current.Resources["SemiBoldFont"];
            _text.VerticalOptions = LayoutOptions.Center;
            Grid.SetColumn(_text, 2);
            Children.Add(_text);

            // DisplayDisclosure defaults to true, so the chevron is always built and added here;
            // later false values only hide it through DisplayDisclosureChanged.
            if (DisplayDisclosure)
            {
                // Replaces the placeholder made above, so that later callbacks tint and hide the
                // instance that is actually in the grid.
                _imageDisclosure = new ImageExtended() { Source = ImageSource.FromFile("chevron_cta"), HeightRequest = 14, Aspect = Aspect.AspectFit, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, WidthRequest = 8 };
                if (ChevronForegroundColor == Color.Transparent)
                {
                    _imageDisclosure.TintColor = ForegroundColor;
                }
                else
                {
                    _imageDisclosure.TintColor = ChevronForegroundColor;
                }
                Grid.SetColumn(_imageDisclosure, 3);
                Children.Add(_imageDisclosure);
            }

            // A one-unit line pinned to the bottom and spanning all five columns, so it also runs
            // under both padding columns.
            BoxView borderBoxView = new BoxView()
            {
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = (Color)Application.Current.Resources["TormeliaBackgroundColor"],
            };
            Grid.SetColumnSpan(borderBoxView, 5);
            Children.Add(borderBoxView);
        }

        private void CTATapped(object obj)
        {
            // Does nothing when no Command is bound, and calls Execute without first checking
            // CanExecute.
            Command?.Execute(obj);
        }

        private static void ImageChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = bindable as CTALarge;
            // A null or empty name hides the icon and leaves its previous source in place;
            // otherwise the name is loaded as a file image.
            var theImageName = newValue?.ToString();
            button._image.IsVisible = !string.IsNullOrEmpty(theImageName);
            if (!string.IsNullOrEmpty(theImageName))
            {
                ImageSource image = ImageSource.FromFile(theImageName);
                button._image.Source = image;
            }
        }

        private static void DisplayDisclosureChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = bindable as CTALarge;
            // Only toggles visibility; the chevron stays in the grid, so its column still exists
            // and reports no width while hidden.
            var theBool = System.Convert.ToBoolean(newValue);
            button._imageDisclosure.IsVisible = theBool;
        }

        private static void TextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = bindable as CTALarge;
            var theText = newValue?.ToString();

            if (!string.IsNullOrEmpty(theText))
            {
                // Uppercasing depends on the IsTextUpper value at the time Text changes; changing
                // IsTextUpper later is handled by IsTextUpperChanged.
                if (button.IsTextUpper)
                {                   
                    button._text.Text = theText.ToUpper();
                    return;
                }
                button._text.Text = theText;
            }
        }

        private static void PaintBackgroundColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = bindable as CTALarge;
            Color theColor = (Color)newValue;

            button.BackgroundColor = theColor;
        }

        private static void ForegroundColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = bindable as CTALarge;
            Color theColor = (Color)newValue;
            // Retints the chevron only while it has no colour of its own, so an explicit
            // ChevronForegroundColor is kept. The icon and label always take the new colour.
            if (button.ChevronForegroundColor == Color.Transparent)
            {
                button._imageDisclosure.TintColor = theColor;
            }
            button._image.TintColor = theColor;
            button._text.TextColor = theColor;
        }

        private static void ChevronForegroundColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = bindable as CTALarge;
            Color theColor = (Color)newValue;

            button._imageDisclosure.TintColor = theColor;
        }

        private static void LeftMarginControlChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = bindable as CTALarge;
            var theValue = (Thickness)newValue;
            // Rewrites the existing padding columns in place. For example, Thickness(16, 0, 24, 0)
            // gives widths of 16 and 24.
            button.ColumnDefinitions[0].Width = new GridLength(theValue.Left, GridUnitType.Absolute);
            button.ColumnDefinitions[4].Width = new GridLength(theValue.Right, GridUnitType.Absolute);
        }

        private static void LeftTextMarginChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = bindable as CTALarge;
            // Keeps top, right and bottom at zero, so only the gap after the icon changes.
            button._text.Margin = new Thickness((double)newValue, 0, 0, 0);
        }
    }
}
