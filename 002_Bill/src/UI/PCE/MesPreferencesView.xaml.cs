/*
 * Keeps a validation panel pushed below the layout until the view model raises PreferencesChanged,
 * then slides it up once. Each reported height change re-parks the panel one panel-height down. On
 * the first event the panel's TranslationY animates to 0 while the preference layout's bottom
 * margin grows to the panel height.
 */
using System;
using Bill.Controls.Navigation;
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.PCE
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MesPreferencesView : TabContentView
    {
        private MesPreferencesViewModel ViewModel => (MesPreferencesViewModel)BindingContext;

        public MesPreferencesView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The cast throws if the new BindingContext is not a MesPreferencesViewModel.
            ViewModel.PreferencesChanged += ViewModel_PreferencesChanged;
        }

        private void ViewModel_PreferencesChanged(object sender, EventArgs e)
        {
            // An opacity of 1 marks the panel as already shown, so repeated events skip the
            // animation.
            if (ValidationLayout.Opacity == 1)
                return;

            ValidationLayout.Opacity = 1;

            var animation = new Animation();
            animation.Add(0, 1, new Animation(tranlation => ValidationLayout.TranslationY = tranlation, ValidationLayout.TranslationY, 0));
            animation.Add(0, 1, new Animation(margin => PreferenceLayout.Margin = new Thickness(0, 0, 0, margin), 0, ValidationLayout.Height)); // For scroll only we don't want button to be under validation button

            // Runs for 500 ms with a 16 ms frame interval; both child animations span the full 0
            // to 1 range.
            animation.Commit(this, "PreferenceAnimation", 16, 500, Easing.CubicInOut);
        }

        private void Grid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == HeightProperty.PropertyName)
                ValidationLayout.TranslationY = ValidationLayout.Height;
        }
    }
}
