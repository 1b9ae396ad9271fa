/*
 * Adds one extra view, built from ExtraLastItemTemplate, after the items a StackLayout creates
 * through BindableLayout. It checks once when attached and again on the UI thread each time the
 * layout's ItemsSource changes.
 */
using System;
using System.Collections;
using Bill.Utils.Helpers;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.Behaviors
{
    public class StackLayoutWithBindableLayoutItemsSourceBehavior : Behavior<StackLayout>
    {
        public DataTemplate ExtraLastItemTemplate { get; set; }

        protected override void OnAttachedTo(StackLayout bindable)
        {
            base.OnAttachedTo(bindable);

            if (bindable != null)
            {
                bindable.PropertyChanged += StackLayoutParentPropertyChanged;
                UpdateExtraLastItem(bindable);
            }
        }

        protected override void OnDetachingFrom(StackLayout stackLayoutParent)
        {
            base.OnDetachingFrom(stackLayoutParent);
            stackLayoutParent.PropertyChanged -= StackLayoutParentPropertyChanged;
        }

        private void StackLayoutParentPropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            var stackLayoutParent = (StackLayout)sender;

            if (e.PropertyName == BindableLayout.ItemsSourceProperty.PropertyName)
            {
                // Child views must be changed on the UI thread, so the update is sent through
                // ThreadHelper.
                ThreadHelper.InvokeOnUIThread(() => { UpdateExtraLastItem(stackLayoutParent); }, true);
            }
        }

        private void UpdateExtraLastItem(StackLayout stackLayoutParent)
        {
            var source = BindableLayout.GetItemsSource(stackLayoutParent) as IList;

            // The view is added only when the child count equals the item count, meaning no extra
            // view is present yet. E.g. 3 items and 3 children adds a fourth child, while 4
            // children adds nothing. A null source or one that is not an IList is skipped.
            if (ExtraLastItemTemplate != null &&
                source != null &&
                stackLayoutParent.Children.Count == source.Count)
            {
                // The template must produce a View; anything else makes this cast throw.
                stackLayoutParent.Children.Add((View)ExtraLastItemTemplate.CreateContent());
            }
        }
    }
}
