/*
 * Lays a wrapping label beside a disabled switch, each bound to this control's own properties, so
 * a page binds only Title and IsActivated.
 */
using Xamarin.Forms;

namespace Bill.Views.Preferences.Controls
{
    /// <summary>
    /// A device setting shown on the settings screen (position, notifications): its title and its
    /// state, which only the system settings change, so the switch shows it and cannot be moved.
    /// </summary>
    public class PreferenceActivationStateDisplay : Grid
    {
        /// <summary>
        /// Defaults to null, which leaves the label empty.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(PreferenceActivationStateDisplay), default(string));
        /// <summary>
        /// Default binding mode, so the switch mirrors the value and nothing flows back from it.
        /// </summary>
        public static readonly BindableProperty IsActivatedProperty = BindableProperty.Create(nameof(IsActivated), typeof(bool), typeof(PreferenceActivationStateDisplay), false);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public bool IsActivated
        {
            get => (bool)GetValue(IsActivatedProperty);
            set => SetValue(IsActivatedProperty, value);
        }

        public PreferenceActivationStateDisplay()
        {
            Padding = new Thickness(24, 14);
            // The star column takes the remaining width so a long title wraps, while the auto
            // column is sized to the switch.
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var title = new Label { VerticalOptions = LayoutOptions.Center, LineBreakMode = LineBreakMode.WordWrap };
            title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            Children.Add(title, 0, 0);

            // IsEnabled false blocks the user's toggling; only a change to IsActivated moves it.
            var state = new Switch { VerticalOptions = LayoutOptions.Center, IsEnabled = false };
            state.SetBinding(Switch.IsToggledProperty, new Binding(nameof(IsActivated), source: this));
            Children.Add(state, 1, 0);
        }
    }
}
