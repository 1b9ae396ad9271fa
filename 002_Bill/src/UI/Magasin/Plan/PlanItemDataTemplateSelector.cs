/*
 * Picks the item template for plan markers: special-point markers get their own template, and
 * every other item gets the reference-marker template.
 */
using Bill.Models.Magasin.Plan;
using Xamarin.Forms;

namespace Bill.UI.Magasin.Plan
{
    public class PlanItemDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate MarkerRepereDataTemplate
        {
            get;
            set;
        }

        public DataTemplate MarkerSpecialPointDataTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// Any item that is not a SpecialPointMarker, null included, falls through to
        /// MarkerRepereDataTemplate.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is SpecialPointMarker)
            {
                return MarkerSpecialPointDataTemplate;
            }

            return MarkerRepereDataTemplate;
        }
    }
}
