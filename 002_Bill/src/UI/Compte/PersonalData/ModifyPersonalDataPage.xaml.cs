/*
 * Scrolls the page's root scroll view back to the top, animated, whenever the bound view model
 * sets ReadingMode to false. Each binding-context change hooks the handler to the view model's
 * PropertyChanged event, and the handler reacts to that property alone.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Compte.PersonalData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ModifyPersonalDataPage
    {
        /// <summary>
        /// The cast requires the binding context to be a ModifyPersonalDataViewModel.
        /// </summary>
        private ModifyPersonalDataViewModel ModifyPersonalDataViewModel => (ModifyPersonalDataViewModel)BindingContext;

        public ModifyPersonalDataPage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Removing the handler before adding it keeps one subscription when the same view
            // model is bound again.
            ModifyPersonalDataViewModel.PropertyChanged -= ModifyPersonalDataViewModelPropertyChanged;
            ModifyPersonalDataViewModel.PropertyChanged += ModifyPersonalDataViewModelPropertyChanged;
        }
        
        private void ModifyPersonalDataViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the change into editing mode scrolls to the top; switching back to reading mode
            // leaves the scroll position as it is.
            if (e.PropertyName == nameof(ModifyPersonalDataViewModel.ReadingMode) && !ModifyPersonalDataViewModel.ReadingMode)
            {
                ScrollViewRoot.ScrollToAsync(0, 0, true);
            }
        }
    }
}
