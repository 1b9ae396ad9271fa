/*
 * Lays out a row in code: a three-column Grid holding an icon, a label and a shared trailing slot,
 * inside a white ContentView, with every child bound back to this control's bindable properties.
 * The trailing slot holds both an arrow and a spinner, whose visibility depends in opposite ways
 * on IsLoading. Taps reach OnTapped through a recognizer on the Grid, which checks IsLoading and
 * the command before running it.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Bill.Controls.Buttons
{
    /// <summary>
    /// A full-width menu row: optional icon (ImageName), text and an arrow; a tap runs Command
    /// with CommandParameter. While IsLoading a spinner takes the arrow's place and taps are
    /// ignored.
    /// </summary>
    public class SectionButton : ContentView
    {
        /// <summary>
        /// Text defaults to an empty string and TextColor to black, so an unset row shows an empty
        /// black label rather than null text.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SectionButton), string.Empty);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(SectionButton), Color.Black);
        public static readonly BindableProperty ImageNameProperty = BindableProperty.Create(nameof(ImageName), typeof(string), typeof(SectionButton));
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(SectionButton));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(SectionButton));
        public static readonly BindableProperty IsLoadingProperty = BindableProperty.Create(nameof(IsLoading), typeof(bool), typeof(SectionButton), false);
        /// <summary>
        /// Default inner padding: 20 on the left and right, 16 at the top and bottom.
        /// </summary>
        public static readonly BindableProperty ContentPaddingProperty = BindableProperty.Create(nameof(ContentPadding), typeof(Thickness), typeof(SectionButton), new Thickness(20, 16));

        public SectionButton()
        {
            BackgroundColor = Color.White;

            var icon = new Image { WidthRequest = 24, HeightRequest = 24, VerticalOptions = LayoutOptions.Center };
            icon.SetBinding(Image.SourceProperty, new Binding(nameof(ImageName), source: this));
            icon.SetBinding(IsVisibleProperty, new Binding(nameof(ImageName), source: this, converter: new Converters.BoolToNotEmptyConverter()));

            var label = new Label { VerticalOptions = LayoutOptions.Center };
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            label.SetBinding(Label.TextColorProperty, new Binding(nameof(TextColor), source: this));

            var arrow = new Image { Source = "commun_chevron_droite", WidthRequest = 16, HeightRequest = 16, VerticalOptions = LayoutOptions.Center };
            arrow.SetBinding(IsVisibleProperty, new Binding(nameof(IsLoading), source: this, converter: new Converters.BoolToReversedBoolConverter()));

            // The spinner is requested at 16 by 16, the same size as the arrow, so swapping one
            // for the other keeps the trailing column the same width.
            var spinner = new ActivityIndicator { WidthRequest = 16, HeightRequest = 16, VerticalOptions = LayoutOptions.Center };
            spinner.SetBinding(ActivityIndicator.IsRunningProperty, new Binding(nameof(IsLoading), source: this));
            spinner.SetBinding(IsVisibleProperty, new Binding(nameof(IsLoading), source: this));

            // Auto, Star, Auto: the icon and the trailing slot take their requested 24 and 16
            // widths, and the label gets only the width left between them.
            var row = new Grid { ColumnSpacing = 12 };
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            row.Children.Add(icon, 0, 0);
            row.Children.Add(label, 1, 0);
            row.Children.Add(arrow, 2, 0);
            // The spinner goes into the arrow's cell, column 2, so the two share one slot and only
            // their IsLoading-bound visibility keeps them from overlapping.
            row.Children.Add(spinner, 2, 0);
            // Padding is bound onto the Grid rather than the ContentView, so the padded area
            // belongs to the Grid and taps on it reach the Grid's recognizer.
            row.SetBinding(Xamarin.Forms.Layout.PaddingProperty, new Binding(nameof(ContentPadding), source: this));

            row.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTapped) });
            Content = row;
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public string ImageName
        {
            get => (string)GetValue(ImageNameProperty);
            set => SetValue(ImageNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }

        public Thickness ContentPadding
        {
            get => (Thickness)GetValue(ContentPaddingProperty);
            set => SetValue(ContentPaddingProperty, value);
        }

        private void OnTapped()
        {
            // A tap does nothing while IsLoading is true, when Command is null, or when
            // CanExecute(CommandParameter) is false. IsEnabled is not consulted, and CanExecute
            // does not change the row's look.
            if (IsLoading || Command == null || !Command.CanExecute(CommandParameter))
            {
                return;
            }

            Command.Execute(CommandParameter);
        }
    }
}
