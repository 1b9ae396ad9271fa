/*
 * Holds one store's id and shows its name as Label. Its command opens a TicketsListViewModel
 * filtered to this store, passing id and name under that class's store keys.
 */
using Bill.Models.Tickets;
using Bill.Services;
using Xamarin.Forms;

namespace Bill.UI.Tickets
{
    public class TicketsMagasinItemViewModel
    {
        public string Label { get; set; }

        private readonly NavigationService _navigationService;
        private string _id;

        /// <summary>
        /// Each read of this property returns a new Command.
        /// </summary>
        public Command GoToTicketListOfMagasinCommand => new Command(GoToTicketListOfMagasin);

        public TicketsMagasinItemViewModel(MagasinTicketItem magasinTicketItem)
        {
            _navigationService = DependencyService.Get<NavigationService>();
            _id = magasinTicketItem.IdMagasin;
            Label = magasinTicketItem.MagasinName;
        }

        void GoToTicketListOfMagasin()
        {
            
            var page = new TicketsListViewModel();
            page.AddParameter(TicketsListViewModel.magasinKey, _id.ToString());
            page.AddParameter(TicketsListViewModel.magasinNameKey, Label);
            _navigationService.Push(page);
        }
    }
}
