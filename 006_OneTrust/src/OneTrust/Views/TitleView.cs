/*
 * Builds a horizontal row with a transparent "<" button and a bold label. The button's command is
 * bound by path to the inherited BindingContext, and the label's text is bound to this view's own
 * Title.
 */
using OneTrust.Resources;
using OneTrust.Utils;
using Xamarin.Forms;

namespace OneTrust.Views
{
    /// <summary>
    /// Navigation bar content of the consent pages, which hide the bar's own back button: a back
    /// button bound to the page view model's GoBackCommand, then the title.
    /// </summary>
    public class TitleView : ContentView
    {
        /// <summary>
        /// Defaults to an empty string, so the label shows nothing until a Title is set.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(TitleView), string.Empty);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public TitleView()
        {
            var backButton = new Button
            {
                Text = "<",
                BackgroundColor = Color.Transparent,
                TextColor = Color.Black,
                WidthRequest = 44,
                VerticalOptions = LayoutOptions.Center
            };
            AccessibilityProperty.SetVoiceOver(backButton, TextResources.Commun_Retour_VoiceOver);
            // The path is resolved against the view model inherited from the page, so if that
            // object has no GoBackCommand the button gets no command.
            backButton.SetBinding(Button.CommandProperty, "GoBackCommand");

            var titleLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black
            };
            // Using source: this makes the label follow Title whatever the BindingContext is.
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));

            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { backButton, titleLabel }
            };
        }
    }
}
