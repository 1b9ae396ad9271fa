using System;
using System.Collections;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Bill.Controls
{
    /// <summary>
    /// ListView whose rows the user can drag to another place (when IsDragEnabled). The platform
    /// reports a drop through MoveItem; the items are then moved in ItemsSource and
    /// ListChangedCommand gets the whole list in its new order (a List of the items' type).
    /// </summary>
    public class ListViewWithDragAndDrop : ListView
    {
        public static readonly BindableProperty IsDragEnabledProperty = BindableProperty.Create(nameof(IsDragEnabled), typeof(bool), typeof(ListViewWithDragAndDrop), false);
        public static readonly BindableProperty ListChangedCommandProperty = BindableProperty.Create(nameof(ListChangedCommand), typeof(ICommand), typeof(ListViewWithDragAndDrop));

        public ListViewWithDragAndDrop() : base(ListViewCachingStrategy.RetainElement)
        {
        }

        public bool IsDragEnabled
        {
            get => (bool)GetValue(IsDragEnabledProperty);
            set => SetValue(IsDragEnabledProperty, value);
        }

        public ICommand ListChangedCommand
        {
            get => (ICommand)GetValue(ListChangedCommandProperty);
            set => SetValue(ListChangedCommandProperty, value);
        }

        /// <summary>
        /// Moves the row at fromIndex to toIndex. Does nothing when dragging is off or an index is
        /// outside the list.
        /// </summary>
        public void MoveItem(int fromIndex, int toIndex)
        {
            if (!IsDragEnabled || !(ItemsSource is IList items) || fromIndex == toIndex
                || fromIndex < 0 || toIndex < 0 || fromIndex >= items.Count || toIndex >= items.Count)
            {
                return;
            }

            var item = items[fromIndex];
            items.RemoveAt(fromIndex);
            items.Insert(toIndex, item);

            var ordered = items.Cast<object>().ToList();
            var itemType = ordered.Select(entry => entry.GetType()).Distinct().Count() == 1 ? ordered[0].GetType() : typeof(object);
            var typedList = (IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(itemType));
            foreach (var entry in ordered)
            {
                typedList.Add(entry);
            }

            if (ListChangedCommand?.CanExecute(typedList) == true)
            {
                ListChangedCommand.Execute(typedList);
            }
        }
    }
}
