/*
 * Code-behind for the email modification popin that refreshes the email control's validation
 * display whenever the view model's validity flags change.
 */
using Xamarin.Forms;

namespace Bill.UI.LuckyCart
{
    public partial class LuckyCartEmailModificationPopinView
    {
        LuckyCartEmailModificationPopinViewModel _viewModel;
        
        public LuckyCartEmailModificationPopinView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The handler is attached only when the new binding context is this view model type;
            // any other context leaves _viewModel null and nothing is subscribed.
            _viewModel = BindingContext as LuckyCartEmailModificationPopinViewModel;
            if(_viewModel != null)
            {
                _viewModel.PropertyChanged += ViewModelPropertyChanged;
            }
        }

        private void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(_viewModel.IsEmailValid) || e.PropertyName == nameof(_viewModel.IsEmailNotExist))
                EmailControl.CheckValidationAndUpdateView();
        }
    }
}
