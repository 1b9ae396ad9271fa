/*
 * A single label shows Title in the section-header style from the app resources.
 */
using Xamarin.Forms;

namespace Bill.Views.Preferences.Controls
{
    /// <summary>
    /// Title of a section of the preferences screens (communications, GDPR, standby, developer).
    /// </summary>
    public class PreferencesSectionHeader : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(PreferencesSectionHeader), default(string));

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public PreferencesSectionHeader()
        {
            // 24 on the sides and top, 8 below, to sit close to the section it heads.
            var title = new Label { Margin = new Thickness(24, 24, 24, 8) };
            // A dynamic resource, so the style is looked up by key and follows later changes to
            // it.
            title.SetDynamicResource(StyleProperty, "LabelSectionHeaderStyle");
            title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            Content = title;
        }
    }
}
