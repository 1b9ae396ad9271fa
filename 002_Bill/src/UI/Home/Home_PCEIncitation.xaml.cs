/*
 * Shows the incitation text from a HomeViewModel binding context in a 120-high grid, refreshing it
 * whenever the view model reports a HomeInformation change.
 */
using System.ComponentModel;
using Xamarin.Forms;

using Bill.Controls.Images;

namespace Bill.UI.Home
{
    public partial class Home_PCEIncitation : Grid
    {
        private HomeViewModel _homeViewModel;

        #region Constructor

        public Home_PCEIncitation()
        {
            HeightRequest = 120;

            InitializeComponent();
        }

        #endregion

        #region Events

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Any other binding context type leaves the field null, so the early return skips both
            // the update and the subscription.
            _homeViewModel = BindingContext as HomeViewModel;

            if (_homeViewModel == null)
            {
                return;
            }

            UpdateLabelInformations();

            _homeViewModel.PropertyChanged += HomeViewModelPropertyChanged;
        }

        private void HomeViewModelPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // Changes to any other property name are ignored.
            if (eventArgs.PropertyName == "HomeInformation")
            {
                UpdateLabelInformations();
            }
        }

        #endregion

        #region Private

        private void UpdateLabelInformations()
        {
            // If DaysCount is zero or negative, the label keeps whatever text it already had.
            if (_homeViewModel.HomeInformation.PCEStatus.DaysCount > 0)
            {
                LabelInformations.Text = _homeViewModel.HomeInformation.PCEStatus.IncitationText;
            }
        }
        #endregion
    }
}
