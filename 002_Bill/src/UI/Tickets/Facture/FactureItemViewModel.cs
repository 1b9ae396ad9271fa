/*
 * Wraps one invoice article as a selectable list row. It builds a display label and price, lets
 * only facturable rows toggle, and reports each real selection change back to its owner through a
 * callback.
 */
using Bill.Models.Tickets;
using Bill.Services.Statistics;
using Bill.Utils.Helpers;
using Bill.Services;
using System;
using Xamarin.Forms;

namespace Bill.UI.Tickets.Facture
{
    public class FactureItemViewModel : ViewModelBase
    {
        bool _isSelected;
        
        public string Label { get; }
        public string Price { get; }
        public bool IsFacturable { get; }
        
        Action _toggleTextSelection;
        
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // The callback runs only when SetDataBoundProperty reports a change, so setting
                // the same value does not trigger the owner's refresh.
                if (SetDataBoundProperty(ref _isSelected, value))
                {
                    _toggleTextSelection();
                }
            }
        }

        public Command SelectItemCommand => new Command(SelectItem);

        public FactureItemViewModel(ArticleFacture articleFacture, Action toggleTextSelection)
        {
            _toggleTextSelection = toggleTextSelection;
            // For example, quantity 3 with text "Pain" gives "3X Pain"; a quantity of 1 or less
            // shows the text alone.
            Label = ((articleFacture.ItemQuantity > 1) ? articleFacture.ItemQuantity.ToString() + "X " : string.Empty) + articleFacture.ItemText;
            Price = articleFacture.TotalPrice;
            IsFacturable = articleFacture.IsFacturable;
        }

        private void SelectItem()
        {
            // Taps on non-facturable rows are ignored, so those rows cannot be selected here.
            if (IsFacturable)
            {
                IsSelected = !IsSelected;
            }
        }
    }
}
