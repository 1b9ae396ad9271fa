/*
 * Renders the drag-and-drop memo list natively. When an element is first attached, the renderer
 * builds a DraggableListView backed by an adapter that holds its own copy of the element's items.
 * The adapter inflates one memo row per item, and while a row is being dragged it hides the row at
 * mMobileCellPosition. Each swap reorders the adapter's copy, refreshes the list and hands the new
 * order to the owning control through InvokeListChanged. The element's ItemsSource itself is not
 * reordered here.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Bill.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ListViewWithDragAndDrop;
using Bill.UI.ListeMemo;
using Android.Views;
using Android.Widget;
using AListView = Android.Widget.ListView;
using Xamarin.Essentials;
using Exception = System.Exception;

namespace Bill.Droid.Renderer.ListViewWithDragAndDrop
{
    public class ListViewWithDragAndDropRenderer : ViewRenderer<Xamarin.Forms.ListView, DraggableListView>
    {
        /// <summary>
        /// Static, so it holds only the most recently created list; each adapter keeps its own
        /// list for swap notifications.
        /// </summary>
        static Bill.Controls.ListViewWithDragAndDrop _current;
        public ListViewWithDragAndDropRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.ListView> e)
        {
            base.OnElementChanged(e);
            // Stops when an older element is being replaced or the element is being removed, so
            // the native list is built only on first attachment.
            if (e.OldElement != null || Element == null) return;
            _current = e.NewElement as Bill.Controls.ListViewWithDragAndDrop;

            var listView = new DraggableListView(Xamarin.Essentials.Platform.CurrentActivity);
            // Every item in ItemsSource must be a MemoEntryViewModel or Cast throws. ToList copies
            // the sequence, so later changes to ItemsSource do not reach the adapter.
            var items = Element.ItemsSource.Cast<MemoEntryViewModel>().ToList();
            var adapter = new DraggableListAdapter(Xamarin.Essentials.Platform.CurrentActivity, items);
            // Without an owner the adapter still swaps rows but reports nothing back.
            adapter.Owner = e.NewElement as Bill.Controls.ListViewWithDragAndDrop;

            listView.Adapter = adapter;
            SetNativeControl(listView);
        }

        public class DraggableListAdapter : BaseAdapter, IDraggableListAdapter
        {
            private readonly Android.App.Activity _context;

            public List<MemoEntryViewModel> Items { get; set; }

            public Bill.Controls.ListViewWithDragAndDrop Owner { get; set; }

            public int mMobileCellPosition { get; set; }

            public DraggableListAdapter(Android.App.Activity context, List<MemoEntryViewModel> items)
            {
                Items = items;
                _context = context;
                // int.MinValue matches no row position, so no row starts hidden.
                mMobileCellPosition = int.MinValue;
            }

            public override long GetItemId(int position)
            {
                // Ids are plain positions, so an item's id changes when it is swapped.
                return position;
            }

            public override Android.Views.View GetView(int position, Android.Views.View convertView, ViewGroup parent)
            {
                Android.Views.View view = convertView;
                if (view == null)
                {
                    view = _context.LayoutInflater.Inflate(Resource.Layout.memo_item_master, parent, false);
                }

                TextView text = view.FindViewById<TextView>(Resource.Id.mMJTitreTextView);
                if (text != null)
                {
                    text.Text = Items[position].RawText;
                }

                // Views are recycled through convertView, so visibility and TranslationY are set
                // on every call. Otherwise a row reused from a dragged cell could stay hidden or
                // offset.
                view.Visibility = mMobileCellPosition == position ? ViewStates.Invisible : ViewStates.Visible;
                view.TranslationY = 0;
                return view;
            }

            public override int Count
            {
                get
                {
                    return Items.Count;
                }
            }

            public void SwapItems(int indexOne, int indexTwo)
            {
                var tmp = Items[indexOne];
                Items[indexOne] = Items[indexTwo];
                Items[indexTwo] = tmp;
                // mMobileCellPosition follows the item that moved into indexTwo, so the next
                // GetView hides that row. For example, swapping 2 and 3 moves the item from row 2
                // to row 3 and hides row 3.
                mMobileCellPosition = indexTwo;
                NotifyDataSetChanged();
                Owner?.InvokeListChanged(Items);
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return null;
            }
        }
    }
}
