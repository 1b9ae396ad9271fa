/*
 * Checks the bulk operations of ObservableRangeCollection<int>. Each test fills the collection
 * first and only then hooks CollectionChanged through Record, so the recorded events are those of
 * the call under test. It then checks the content and the number and kind of the events.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Bill.Core.Collections;
using Xunit;

namespace Bill.Tests
{
    public class ObservableRangeCollectionTests
    {
        /// <summary>
        /// Returns the live list that the handler appends to, so it fills as the collection raises
        /// events.
        /// </summary>
        private static List<NotifyCollectionChangedEventArgs> Record(ObservableRangeCollection<int> collection)
        {
            var events = new List<NotifyCollectionChangedEventArgs>();
            collection.CollectionChanged += (sender, e) => events.Add(e);
            return events;
        }

        /// <summary>
        /// Covers filling from empty, replacing with different items, and emptying. Each case must
        /// raise a single Reset.
        /// </summary>
        [Theory]
        [InlineData(new int[0], new[] { 4, 5, 6 })]
        [InlineData(new[] { 1, 2, 3 }, new[] { 4, 5 })]
        [InlineData(new[] { 1, 2, 3 }, new int[0])]
        public void ReplaceRange_SwapsTheContentWithOneReset(int[] before, int[] after)
        {
            var collection = new ObservableRangeCollection<int>();
            foreach (var item in before)
            {
                collection.Add(item);
            }
            var events = Record(collection);

            collection.ReplaceRange(after);

            Assert.Equal(after, collection.ToArray());
            var single = Assert.Single(events);
            Assert.Equal(NotifyCollectionChangedAction.Reset, single.Action);
        }

        [Fact]
        public void ReplaceRange_FromAQueryOverItself_KeepsTheQueriedItems()
        {
            var collection = new ObservableRangeCollection<int>();
            collection.AddRange(new[] { 1, 2, 3, 4 });

            // The Where query is lazy and reads the very collection being replaced. The expected
            // result of 2, 4 (not empty) shows the items are read before the content is cleared.
            collection.ReplaceRange(collection.Where(item => item % 2 == 0));

            Assert.Equal(new[] { 2, 4 }, collection.ToArray());
        }

        [Fact]
        public void AddRange_InAddMode_RaisesOneAddWithTheItemsAndTheirStart()
        {
            var collection = new ObservableRangeCollection<int>();
            collection.Add(1);
            var events = Record(collection);

            collection.AddRange(new[] { 2, 3 }, NotifyCollectionChangedAction.Add);

            var single = Assert.Single(events);
            Assert.Equal(NotifyCollectionChangedAction.Add, single.Action);
            // One item was already present, so the added items start at index 1.
            Assert.Equal(1, single.NewStartingIndex);
            Assert.Equal(new object[] { 2, 3 }, single.NewItems.Cast<object>().ToArray());
            Assert.Equal(new[] { 1, 2, 3 }, collection.ToArray());
        }

        [Fact]
        public void AddRange_WithNothingToAdd_RaisesNothing()
        {
            var collection = new ObservableRangeCollection<int>();
            var events = Record(collection);

            // An empty range must raise no event at all.
            collection.AddRange(new int[0]);

            Assert.Empty(events);
        }
    }
}
