/*
 * Page code-behind that listens to its view model and scrolls the root scroll view back to the
 * top, animated, whenever ReadingMode becomes false.
 */
using System.ComponentModel;
using Bill.ViewModels.Compte.PersonalData;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Compte.PersonalData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ModifyPersonalDataPage
    {
        private ModifyPersonalDataViewModel ModifyPersonalDataViewModel => (ModifyPersonalDataViewModel)BindingContext;

        public ModifyPersonalDataPage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Removing first keeps repeated calls with the same view model from attaching the
            // handler twice.
            ModifyPersonalDataViewModel.PropertyChanged -= ModifyPersonalDataViewModelPropertyChanged;
            ModifyPersonalDataViewModel.PropertyChanged += ModifyPersonalDataViewModelPropertyChanged;
        }

        private void ModifyPersonalDataViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Passes only when ReadingMode changes to false; other properties, or ReadingMode
            // turning true, return early.
            if (e.PropertyName != nameof(ModifyPersonalDataViewModel.ReadingMode) ||
                ModifyPersonalDataViewModel.ReadingMode)
                return;
            ScrollViewRoot.ScrollToAsync(0, 0, true);
        }
    }
}
