/*
 * Adds an IsSelectable attached property for ListView. Setting it to false attaches a routing
 * effect and clears the selected item after every tap, so rows never stay selected. Setting it
 * back to true removes that effect and the tap handler. Targets that are not a ListView are
 * ignored.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.AttachedProperties
{
    [Preserve(AllMembers = true)]
    public static class ListViewExtraProperties
    {
        /// <summary>
        /// The default is true, so nothing changes until false is set.
        /// </summary>
        public static readonly BindableProperty IsSelectableProperty = BindableProperty.CreateAttached(
            "IsSelectable",
            typeof(bool),
            typeof(ListViewDisableSelectionEffect),
            true,
            BindingMode.OneWay,
            null,
            IsSelectableChanged);

        public static bool GetIsSelectable(BindableObject view)
        {
            return (bool)view.GetValue(IsSelectableProperty);
        }

        public static void SetIsSelectable(BindableObject view,
            bool value)
        {
            view.SetValue(IsSelectableProperty,
                value);
        }

        private static void IsSelectableChanged(BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (!(bindable is ListView listView))
            {
                return;
            }

            if (!(bool)newValue)
            {
                listView.Effects.Add(new ListViewDisableSelectionEffect());
                // Removing the handler before adding it keeps a single subscription when false is
                // set more than once.
                listView.ItemTapped -= Handle_ItemTapped;
                listView.ItemTapped += Handle_ItemTapped;
            }
            else
            {
                // Only the first matching effect is removed.
                var effect = listView.Effects.FirstOrDefault(e => e is ListViewDisableSelectionEffect);

                if (effect != null)
                {
                    listView.Effects.Remove(effect);
                }

                listView.ItemTapped -= Handle_ItemTapped;
            }
        }

        static void Handle_ItemTapped(object sender,
            ItemTappedEventArgs e)
        {
            // A tap with no item leaves the selection as it is.
            if (e.Item == null)
            {
                return;
            }

            ((ListView)sender).SelectedItem = null;
        }
    }

    /// <summary>
    /// The string passed to the base class is the id the platform effect is resolved by.
    /// </summary>
    public class ListViewDisableSelectionEffect : RoutingEffect
    {
        public ListViewDisableSelectionEffect()
            : base("STNamespace.ListViewDisableSelectionEffect")
        {
        }
    }
}
