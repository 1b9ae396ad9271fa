/*
 * Holds a labelled group of advantage item view models in a collection.
 */
using Bill.Core.Collections;

namespace Bill.UI.Avantages.Item
{
    public class AvantagesGroupViewModel : ObservableRangeCollection<AvantagesItemViewModelBase>
    {
        public string Label { get; set; }
    }
}
