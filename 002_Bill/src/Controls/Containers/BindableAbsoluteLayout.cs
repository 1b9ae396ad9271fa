/*
 * Keeps the layout's children in step with a data source. Setting the source or the template, or
 * any CollectionChanged event from the current source, leads to BuildChildren, which clears every
 * child and makes one view per item again. The change handler is moved from the old source to the
 * new one, so only the current source can trigger rebuilds. Items whose template gives neither a
 * View nor a ViewCell get no child.
 */
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Bill.Controls.Containers
{
    /// <summary>
    /// AbsoluteLayout whose children are built from ItemsSource with ItemTemplate (a template
    /// selector is asked per item); each view places itself with the AbsoluteLayout attached
    /// properties set in its template. The children follow changes of the source.
    /// </summary>
    public class BindableAbsoluteLayout : AbsoluteLayout
    {
        /// <summary>
        /// Changing the source first moves the change handler, then rebuilds; see
        /// OnItemsSourceChanged.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(BindableAbsoluteLayout), propertyChanged: OnItemsSourceChanged);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(BindableAbsoluteLayout), propertyChanged: (b, o, n) => ((BindableAbsoluteLayout)b).BuildChildren());

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var layout = (BindableAbsoluteLayout)bindable;
            // Unsubscribing here stops the old collection's later changes from rebuilding this
            // layout.
            if (oldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= layout.OnCollectionChanged;
            }

            if (newValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += layout.OnCollectionChanged;
            }

            // The rebuild also runs for sources that raise no change events, such as arrays, which
            // are then shown once as they are.
            layout.BuildChildren();
        }

        /// <summary>
        /// Every kind of change, even a single add, rebuilds all children; existing views are not
        /// reused.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => BuildChildren();

        private void BuildChildren()
        {
            // Clearing before the null checks means a null source or template leaves the layout
            // empty rather than showing stale views.
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
            {
                return;
            }

            foreach (var item in ItemsSource)
            {
                // A selector picks a template per item; if it returns null, the content is null
                // and the item is skipped below.
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                var content = template?.CreateContent();
                // A template that builds a ViewCell is accepted by taking the cell's View.
                var view = content as View ?? (content as ViewCell)?.View;
                if (view == null)
                {
                    continue;
                }

                // Each view gets its own item as binding context, so the template's bindings
                // resolve against that item.
                view.BindingContext = item;
                Children.Add(view);
            }
        }
    }
}
