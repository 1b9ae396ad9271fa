using System;
using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Tickets
{
    [XamlFilePath("UI/Tickets/TicketListView.xaml")]
    public partial class TicketListView : TabContentView
    {
        private TicketListViewModel _ticketListViewModel;

        public TicketListView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // BindingContext must be a TicketListViewModel; a null or other type throws at the
            // cast or the subscription below.
            _ticketListViewModel = (TicketListViewModel)BindingContext;
            _ticketListViewModel.TicketDematVisibilityChanged += TicketListViewModelTicketDematVisibilityChanged;

            // The event reports only later changes, so set the banner from the model's current
            // value now.
            UpdateTicketDematUI();
        }

        private void TicketListViewModelTicketDematVisibilityChanged(object sender, EventArgs e)
        {
            UpdateTicketDematUI();
        }

        private void UpdateTicketDematUI()
        {
            TicketTicketDemat.IsVisible = _ticketListViewModel.IsTicketDematBannerVisible;
        }
    }
}
