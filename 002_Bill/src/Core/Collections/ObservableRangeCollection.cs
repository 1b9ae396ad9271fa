using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Bill.Core.Collections
{
    /// <summary>
    /// ObservableCollection that takes a whole range at once and tells the bound lists with one
    /// notification instead of one per item.
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public ObservableRangeCollection()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        /// <summary>
        /// Adds every item, then raises one Reset (the default) or, with Add, one Add carrying the
        /// added items and their start index. Nothing is raised when there is nothing to add.
        /// </summary>
        public void AddRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Reset)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            if (notificationMode != NotifyCollectionChangedAction.Add && notificationMode != NotifyCollectionChangedAction.Reset)
            {
                throw new ArgumentException("Mode must be either Add or Reset for AddRange.", nameof(notificationMode));
            }

            CheckReentrancy();

            var startIndex = Count;
            var itemsAdded = new List<T>();
            foreach (var item in collection)
            {
                Items.Add(item);
                itemsAdded.Add(item);
            }

            if (itemsAdded.Count == 0)
            {
                return;
            }

            if (notificationMode == NotifyCollectionChangedAction.Reset)
            {
                RaiseChangeNotificationEvents(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                return;
            }

            RaiseChangeNotificationEvents(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, itemsAdded, startIndex));
        }

        /// <summary>
        /// Clears the collection and fills it with the given items, raising exactly one Reset
        /// (also when both the old and the new content are empty).
        /// </summary>
        public void ReplaceRange(IEnumerable<T> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            CheckReentrancy();

            // The source is read before clearing, so a query over this same collection still sees
            // the old items.
            var newItems = collection.ToList();
            Items.Clear();
            foreach (var item in newItems)
            {
                Items.Add(item);
            }

            RaiseChangeNotificationEvents(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void RaiseChangeNotificationEvents(NotifyCollectionChangedEventArgs collectionChangedEventArgs)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(collectionChangedEventArgs);
        }
    }
}
