using Bill.Controls.Navigation;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Bill.Utils.Extensions
{
    /// <summary>
    /// UI Extensions.
    /// </summary>
    public static class UiExtensions
    {
        /// <summary>
        /// Récupère la vue contenante d'un élement (recherche récursive dans les vues parentes).
        /// </summary>
        /// <typeparam name="T">Le type de bien vouloir récuperer comme paranet.</typeparam>
        /// <param name="element">L'élement.</param>
        /// <returns>L'element parent ou null sinon.</returns>
        public static T GetContainingView<T>(this Element element)
            where T : Element
        {
            // The search starts at the parent, so the element itself is never returned, even if it
            // is a T. Returns null once the root is reached without a match.
            var parent = element.Parent;

            if (parent == null)
            {
                return null;
            }

            if (parent is T)
            {
                return (T)parent;
            }

            return GetContainingView<T>(parent);
        }

        /// <summary>
        /// Récupère la première vu enfant d'une disposition.
        /// </summary>
        /// <typeparam name="T">Le type de la vue enfant recherché.</typeparam>
        /// <param name="layout">La disposition.</param>
        /// <returns>La première vue du bon type, ou null si elle n'existe pas.</returns>
        public static T GetChildView<T>(this Layout<View> layout)
            where T : View
        {
            // Depth-first search: a nested match in an earlier child wins over a direct child
            // listed later. Only Layout<View> children are entered, so the content of a
            // ContentView or ScrollView is not searched.
            foreach (View child in layout.Children)
            {
                if (child is T c)
                {
                    return c;
                }

                if (child is Layout<View> subLayout)
                {
                    var result = GetChildView<T>(subLayout);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Récupère une liste des vu enfant d'une disposition.
        /// </summary>
        /// <typeparam name="T">Le type des vues enfant recherché.</typeparam>
        /// <param name="layout">La disposition.</param>
        /// <param name="items">Liste inistial.</param>
        /// <returns>La liste des vuess du bon type et leur enfant, ou une liste vide si elle n'existe pas.</returns>
        public static List<T> GetChildViews<T>(this Layout<View> layout, List<T> items = null)
            where T : View
        {
            // The same list is passed down the recursion, so matches accumulate in depth-first
            // order. A list supplied by the caller is appended to, not cleared, and the layout
            // itself is never added.
            if (items == null)
            {
                items = new List<T>();
            }

            foreach (View child in layout.Children)
            {
                // A child that is both a T and a layout is added and then searched as well.
                if (child is T c)
                {
                    items.Add(c);
                }

                if (child is Layout<View> subLayout)
                {
                    GetChildViews<T>(subLayout, items);
                }
            }

            return items;
        }

        /// <summary>
        /// Retourne le centre des coordonées absolue d'un élement (par raport à l'app).
        /// </summary>
        /// <param name="element">Élement.</param>
        /// <returns>Le point central de l'élement selon les coordonées actuelles.</returns>
        public static Point GetAbsoluteCenterLocation(this VisualElement element)
        {
            if (element == null)
            {
                return default(Point);
            }

            Point point = element.GetAbsoluteLocation();
            // A WidthRequest or HeightRequest of -1 means no size was requested, so the laid-out
            // size is used. Otherwise the requested size wins, even if layout gave a different
            // one.
            point.X += (element.WidthRequest == -1 ? element.Width : element.WidthRequest) / 2;
            point.Y += (element.HeightRequest == -1 ? element.Height : element.HeightRequest) / 2;

            return point;
        }

        /// <summary>
        /// Retourne les coordonées absolue d'un élement (par raport à l'app).
        /// </summary>
        /// <param name="element">Élement.</param>
        /// <returns>Le point supérieur gauche de l'élement selon les coordonées actuelles.</returns>
        public static Point GetAbsoluteLocation(this VisualElement element)
        {
            if (element == null)
            {
                return default(Point);
            }

            // X and Y are relative to the parent, so each ancestor's offset and translation are
            // added on the way to the root. The element's own translation is not included.
            double x = element.X;
            double y = element.Y;

            for (var parent = element.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is VisualElement visualParent)
                {
                    if (visualParent is TabContentView tabParent)
                    {
                        // A TabContentView ancestor adds the height of its NavView to y.
                        y += tabParent.NavView.Height;
                    }
                    else if (visualParent is ScrollView scrollParent)
                    {
                        // Scroll offsets are subtracted so the point matches what is on screen.
                        // For example, ScrollY 200 moves a child at Y 500 to 300.
                        x -= scrollParent.ScrollX;
                        y -= scrollParent.ScrollY;
                    }

                    x += visualParent.X;
                    y += visualParent.Y;
                    x += visualParent.TranslationX;
                    y += visualParent.TranslationY;
                }
            }

            return new Point(x, y);
        }
    }
}
