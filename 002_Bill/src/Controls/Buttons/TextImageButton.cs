/*
 * Draws a rounded Frame holding an image and a label, and copies every styling property onto them
 * in UpdateLook rather than through bindings. Each bindable property's change callback, the
 * IsEnabled override and the command's CanExecuteChanged all call UpdateLook, which chooses
 * enabled or disabled values from IsActive. A tap runs Command with CommandParameter only when
 * IsActive holds, so the look and the tap rely on the same test. The constructor builds the
 * controls first and calls UpdateLook last to apply the defaults.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Bill.Controls.Buttons
{
    /// <summary>
    /// Rounded button with an optional image before its text. When disabled (IsEnabled false, or
    /// the command cannot run) it takes its "Disabled" colours and image.
    /// </summary>
    public class TextImageButton : ContentView
    {
        /// <summary>
        /// Every look property uses Refresh as its change callback, so setting any of them redraws
        /// the whole button through UpdateLook. Callbacks fire only on a real change, which is why
        /// the constructor also calls UpdateLook once.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TextImageButton), string.Empty, propertyChanged: Refresh);
        /// <summary>
        /// Command has its own callback because it must also move the CanExecuteChanged
        /// subscription from the old command to the new one.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TextImageButton), propertyChanged: OnCommandChanged);
        /// <summary>
        /// CommandParameter triggers a redraw too, since IsActive passes it to CanExecute and a new
        /// parameter can flip the enabled look.
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TextImageButton), propertyChanged: Refresh);
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(TextImageButton), propertyChanged: Refresh);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(TextImageButton), 14d, propertyChanged: Refresh);
        public static readonly BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Create(nameof(HorizontalTextAlignment), typeof(TextAlignment), typeof(TextImageButton), TextAlignment.Center, propertyChanged: Refresh);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TextImageButton), Color.White, propertyChanged: Refresh);
        /// <summary>
        /// Color.Default marks the three disabled colours as unset: UpdateLook uses the enabled
        /// colour whenever a disabled one equals Color.Default, so Color.Default itself cannot be
        /// chosen as a disabled colour.
        /// </summary>
        public static readonly BindableProperty TextColorDisabledProperty = BindableProperty.Create(nameof(TextColorDisabled), typeof(Color), typeof(TextImageButton), Color.Default, propertyChanged: Refresh);
        public static readonly BindableProperty ButtonBackgroundColorProperty = BindableProperty.Create(nameof(ButtonBackgroundColor), typeof(Color), typeof(TextImageButton), Color.Default, propertyChanged: Refresh);
        public static readonly BindableProperty ButtonBackgroundColorDisabledProperty = BindableProperty.Create(nameof(ButtonBackgroundColorDisabled), typeof(Color), typeof(TextImageButton), Color.Default, propertyChanged: Refresh);
        public static readonly BindableProperty ButtonBorderColorProperty = BindableProperty.Create(nameof(ButtonBorderColor), typeof(Color), typeof(TextImageButton), Color.Default, propertyChanged: Refresh);
        public static readonly BindableProperty ButtonBorderColorDisabledProperty = BindableProperty.Create(nameof(ButtonBorderColorDisabled), typeof(Color), typeof(TextImageButton), Color.Default, propertyChanged: Refresh);
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(TextImageButton), propertyChanged: Refresh);
        /// <summary>
        /// An ImageSourceDisabled left null falls back to ImageSource in the disabled state.
        /// </summary>
        public static readonly BindableProperty ImageSourceDisabledProperty = BindableProperty.Create(nameof(ImageSourceDisabled), typeof(ImageSource), typeof(TextImageButton), propertyChanged: Refresh);

        /// <summary>
        /// Built once in the constructor and never replaced; UpdateLook writes to them directly.
        /// </summary>
        private readonly Frame _frame;
        private readonly Image _image;
        private readonly Label _label;

        public TextImageButton()
        {
            _image = new Image { HeightRequest = 20, WidthRequest = 20, VerticalOptions = LayoutOptions.Center };
            _label = new Label { VerticalOptions = LayoutOptions.Center, VerticalTextAlignment = TextAlignment.Center };

            _frame = new Frame
            {
                HasShadow = false,
                CornerRadius = 25,
                Padding = new Thickness(16, 8),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 8,
                    HorizontalOptions = LayoutOptions.Center,
                    Children = { _image, _label }
                }
            };
            // The tap recognizer sits on the Frame, so the whole rounded area, padding included,
            // takes taps.
            _frame.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTapped) });
            Content = _frame;
            // Needed because properties left at their defaults never raise Refresh; without this
            // call the default white text colour and 14 font size would never reach the label.
            UpdateLook();
        }

        #region Properties

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public TextAlignment HorizontalTextAlignment { get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty); set => SetValue(HorizontalTextAlignmentProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public Color TextColorDisabled { get => (Color)GetValue(TextColorDisabledProperty); set => SetValue(TextColorDisabledProperty, value); }
        public Color ButtonBackgroundColor { get => (Color)GetValue(ButtonBackgroundColorProperty); set => SetValue(ButtonBackgroundColorProperty, value); }
        public Color ButtonBackgroundColorDisabled { get => (Color)GetValue(ButtonBackgroundColorDisabledProperty); set => SetValue(ButtonBackgroundColorDisabledProperty, value); }
        public Color ButtonBorderColor { get => (Color)GetValue(ButtonBorderColorProperty); set => SetValue(ButtonBorderColorProperty, value); }
        public Color ButtonBorderColorDisabled { get => (Color)GetValue(ButtonBorderColorDisabledProperty); set => SetValue(ButtonBorderColorDisabledProperty, value); }
        public ImageSource ImageSource { get => (ImageSource)GetValue(ImageSourceProperty); set => SetValue(ImageSourceProperty, value); }
        public ImageSource ImageSourceDisabled { get => (ImageSource)GetValue(ImageSourceDisabledProperty); set => SetValue(ImageSourceDisabledProperty, value); }

        #endregion

        /// <summary>
        /// True when enabled and, if a command is set, when its CanExecute(CommandParameter) is
        /// true. With no command the button counts as active: the enabled look shows, but a tap
        /// does nothing.
        /// </summary>
        private bool IsActive => IsEnabled && (Command == null || Command.CanExecute(CommandParameter));

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // IsEnabled is an inherited property with no Refresh callback, so its changes are
            // caught here.
            if (propertyName == IsEnabledProperty.PropertyName)
            {
                UpdateLook();
            }
        }

        private static void Refresh(BindableObject bindable, object oldValue, object newValue)
        {
            ((TextImageButton)bindable).UpdateLook();
        }

        private static void OnCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (TextImageButton)bindable;
            // Unhooking the old command stops it from updating this button after replacement and
            // drops the reference its event held to the button.
            if (oldValue is ICommand oldCommand)
            {
                oldCommand.CanExecuteChanged -= button.OnCanExecuteChanged;
            }

            if (newValue is ICommand newCommand)
            {
                newCommand.CanExecuteChanged += button.OnCanExecuteChanged;
            }

            // Redraws even when only the command changed, since the new command's CanExecute may
            // give a different answer.
            button.UpdateLook();
        }

        private void OnCanExecuteChanged(object sender, EventArgs e) => UpdateLook();

        /// <summary>
        /// A disabled colour or image left unset keeps the enabled one.
        /// </summary>
        private void UpdateLook()
        {
            // UpdateLook can run from OnPropertyChanged or a property callback before the
            // constructor has assigned _frame. It then does nothing, and the constructor's final
            // call applies the state. _image and _label are assigned before _frame, so once _frame
            // is set, all three are.
            if (_frame == null)
            {
                return;
            }

            // IsActive is read once so every part below uses the same answer instead of asking
            // CanExecute several times.
            var active = IsActive;
            _label.Text = Text;
            _label.FontFamily = FontFamily;
            _label.FontSize = FontSize;
            _label.HorizontalTextAlignment = HorizontalTextAlignment;
            // Example: a disabled button with TextColorDisabled set to Gray shows gray text; with
            // TextColorDisabled left at Color.Default it keeps TextColor, which is white by
            // default.
            _label.TextColor = !active && TextColorDisabled != Color.Default ? TextColorDisabled : TextColor;
            _frame.BackgroundColor = !active && ButtonBackgroundColorDisabled != Color.Default ? ButtonBackgroundColorDisabled : ButtonBackgroundColor;
            _frame.BorderColor = !active && ButtonBorderColorDisabled != Color.Default ? ButtonBorderColorDisabled : ButtonBorderColor;
            _image.Source = !active && ImageSourceDisabled != null ? ImageSourceDisabled : ImageSource;
            // The image is hidden when the chosen source is null, leaving only the label in the
            // stack.
            _image.IsVisible = _image.Source != null;
        }

        private void OnTapped()
        {
            if (IsActive)
            {
                // The ?. is needed because IsActive is true when Command is null.
                Command?.Execute(CommandParameter);
            }
        }
    }
}
