using Bill.Controls.Containers;

namespace Bill.Models.Magasin.Plan
{
    /// <summary>
    /// A point of interest of the store plan (its category image), placed on the plan at X/Y and
    /// shifted by TranslationX/TranslationY so that its tip points at the spot.
    /// </summary>
    public class SpecialPointMarker : IPositionableItem
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double TranslationX { get; set; }

        public double TranslationY { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public string Image { get; set; }
    }
}
