/*
 * Lays a wrapping label beside a switch, each bound to this control's own properties. A toggle
 * flows from the inner switch to IsToggled and on to the page's binding.
 */
using Xamarin.Forms;

namespace Bill.Views.Preferences.Controls
{
    /// <summary>
    /// One preference of the preferences screens: its title and its switch. IsToggled follows the
    /// switch both ways; IsSwitchEnabled false greys the switch out.
    /// </summary>
    public class PreferenceSwitch : Grid
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(PreferenceSwitch), default(string));
        /// <summary>
        /// TwoWay by default, so a page binding IsToggled gets the user's changes without naming a
        /// mode.
        /// </summary>
        public static readonly BindableProperty IsToggledProperty = BindableProperty.Create(nameof(IsToggled), typeof(bool), typeof(PreferenceSwitch), false, BindingMode.TwoWay);
        /// <summary>
        /// Defaults to true, so the switch is usable unless a page turns it off.
        /// </summary>
        public static readonly BindableProperty IsSwitchEnabledProperty = BindableProperty.Create(nameof(IsSwitchEnabled), typeof(bool), typeof(PreferenceSwitch), true);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public bool IsToggled
        {
            get => (bool)GetValue(IsToggledProperty);
            set => SetValue(IsToggledProperty, value);
        }

        public bool IsSwitchEnabled
        {
            get => (bool)GetValue(IsSwitchEnabledProperty);
            set => SetValue(IsSwitchEnabledProperty, value);
        }

        public PreferenceSwitch()
        {
            Padding = new Thickness(24, 14);
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            // The auto column is sized to the switch, and the star column gives the title the rest
            // of the width to wrap in.
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var title = new Label { VerticalOptions = LayoutOptions.Center, LineBreakMode = LineBreakMode.WordWrap };
            title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            Children.Add(title, 0, 0);

            var toggle = new Switch { VerticalOptions = LayoutOptions.Center };
            // TwoWay keeps the inner switch and IsToggled equal whichever side changes.
            toggle.SetBinding(Switch.IsToggledProperty, new Binding(nameof(IsToggled), BindingMode.TwoWay, source: this));
            // IsEnabledProperty is the inherited VisualElement one, set on the inner switch, so
            // only the switch greys out and the title stays as it is.
            toggle.SetBinding(IsEnabledProperty, new Binding(nameof(IsSwitchEnabled), source: this));
            Children.Add(toggle, 1, 0);
        }
    }
}
