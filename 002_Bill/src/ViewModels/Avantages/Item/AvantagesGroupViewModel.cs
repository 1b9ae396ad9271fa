/*
 * Named group of benefit rows, such as a labelled section in a grouped list.
 */
using Bill.Core.Collections;

namespace Bill.ViewModels.Avantages.Item
{
    public class AvantagesGroupViewModel : ObservableRangeCollection<AvantagesItemViewModelBase>
    {
        public string Label { get; set; }
    }
}
