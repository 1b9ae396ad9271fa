/*
 * Row model for one article in the invoice selection list. It builds a display label and price
 * from an ArticleFacture and lets only facturable rows toggle. Each real selection change calls
 * back to the owning list.
 */
using System;
using Bill.Business.Models.Tickets;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.ViewModels.Tickets.Facture
{
    public class FactureItemViewModel : ViewModelBase
    {
        private bool _isSelected;
        private Action _toggleTextSelection;

        public string Label { get; }
        public string Price { get; }
        public bool IsFacturable { get; }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The callback fires only on an actual change, so assigning the current value does
                // not refresh the parent.
                if (SetDataBoundProperty(ref _isSelected, value))
                    _toggleTextSelection();
            }
        }

        public Command SelectItemCommand => new Command(SelectItem);

        public FactureItemViewModel(ArticleFacture articleFacture, Action toggleTextSelection)
        {
            _toggleTextSelection = toggleTextSelection;

            // The quantity is put before the text only when above one, e.g. a quantity of 3
            // gives "3X " followed by the text.
            Label = (articleFacture.ItemQuantity > 1 ? articleFacture.ItemQuantity + "X " : string.Empty) + articleFacture.ItemText;
            Price = articleFacture.TotalPrice;
            IsFacturable = articleFacture.IsFacturable;
        }

        private void SelectItem()
        {
            // Taps on non-facturable rows are ignored.
            if (IsFacturable)
                IsSelected = !IsSelected;
        }
    }
}
