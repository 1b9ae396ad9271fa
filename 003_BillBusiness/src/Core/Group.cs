using System.Collections.ObjectModel;
using System.Linq;

namespace Bill.Business.Core
{
    /// <summary>
    /// A group of a grouped list (a header Key and its items), built by hand where LINQ's GroupBy
    /// does not fit, e.g. the stores around the current one at the top of the store pickers.
    /// </summary>
    public class Group<TKey, TItem> : ObservableCollection<TItem>, IGrouping<TKey, TItem>
    {
        public TKey Key { get; set; }
    }
}
