using System.Collections.Generic;
using System.Linq;

namespace Bill.Models.Magasin
{
    /// <summary>
    /// A group of stores made by hand (the "around you" group shown above the department groups),
    /// listed with the groups LINQ's GroupBy gives.
    /// </summary>
    public class Group<TKey, TElement> : List<TElement>, IGrouping<TKey, TElement>
    {
        public TKey Key { get; set; }
    }
}
