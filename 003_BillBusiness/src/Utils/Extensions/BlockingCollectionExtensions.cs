using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Bill.Business.Utils.Extensions
{
    public static class BlockingCollectionExtensions
    {
        /// <summary>
        /// A BlockingCollection can only be taken from in order, so the items are taken out and
        /// all but the first equal to item are added back, keeping their order. Returns whether
        /// one was removed.
        /// </summary>
        public static bool Remove<T>(this BlockingCollection<T> collection, T item)
        {
            var kept = new List<T>();
            var removed = false;
            while (collection.TryTake(out var current))
            {
                if (!removed && EqualityComparer<T>.Default.Equals(current, item))
                {
                    removed = true;
                    continue;
                }
                kept.Add(current);
            }
            foreach (var current in kept)
            {
                collection.Add(current);
            }
            return removed;
        }
    }
}
