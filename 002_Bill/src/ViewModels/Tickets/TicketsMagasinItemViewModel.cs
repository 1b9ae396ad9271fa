/*
 * One entry in the grouped store list. It keeps the store id, shows the store name, and its
 * command opens TicketsListViewModel filtered to that store.
 */
using Bill.Business.Models.Tickets;
using Bill.Services;
using Xamarin.Forms;

namespace Bill.ViewModels.Tickets
{
    public class TicketsMagasinItemViewModel
    {
        #region Fields

        readonly NavigationService _navigationService;
        string _id;

        #endregion

        #region Properties

        public string Label { get; set; }

        #endregion

        #region Commands

        public Command GoToTicketListOfMagasinCommand => new Command(GoToTicketListOfMagasin);

        #endregion

        #region Constructors

        public TicketsMagasinItemViewModel(MagasinTicketItem magasinTicketItem)
        {
            // Resolved once at construction, so a NavigationService must be registered with
            // DependencyService before any item is built.
            _navigationService = DependencyService.Get<NavigationService>();
            _id = magasinTicketItem.IdMagasin;
            Label = magasinTicketItem.MagasinName;
        }

        #endregion

        #region Methods

        void GoToTicketListOfMagasin()
        {
            var viewModel = new TicketsListViewModel();
            // TicketsListViewModel.OnAppearing needs both the id and the name; with only one of
            // them, no store filter is applied.
            viewModel.AddParameter(TicketsListViewModel.magasinKey, _id.ToString());
            viewModel.AddParameter(TicketsListViewModel.magasinNameKey, Label);

            _navigationService.Push(viewModel);
        }

        #endregion
    }
}
