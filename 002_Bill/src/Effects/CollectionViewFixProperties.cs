using Xamarin.Forms;

namespace Bill.Effects
{
    /// <summary>
    /// Attached flag read by the iOS cell renderer, which then corrects the horizontal shift of a
    /// collection view's cells; other platforms draw cells without it.
    /// </summary>
    public static class CollectionViewFixProperties
    {
        public static readonly BindableProperty FixiOSCellShiftProperty =
            BindableProperty.CreateAttached("FixiOSCellShift", typeof(bool), typeof(CollectionViewFixProperties), false);

        public static bool GetFixiOSCellShift(BindableObject view) => (bool)view.GetValue(FixiOSCellShiftProperty);

        public static void SetFixiOSCellShift(BindableObject view, bool value) => view.SetValue(FixiOSCellShiftProperty, value);
    }
}
