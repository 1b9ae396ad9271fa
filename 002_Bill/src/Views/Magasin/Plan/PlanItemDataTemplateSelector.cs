/*
 * Chooses a Xamarin.Forms data template for each plan item: special point markers get one
 * template, and all other items share the other.
 */
using Bill.Models.Magasin.Plan;
using Xamarin.Forms;

namespace Bill.Views.Magasin.Plan
{
    public class PlanItemDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate MarkerRepereDataTemplate { get; set; }
        public DataTemplate MarkerSpecialPointDataTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is SpecialPointMarker)
            {
                return MarkerSpecialPointDataTemplate;
            }

            // Any other item falls through to here, including null, since the type test above
            // fails for null.
            return MarkerRepereDataTemplate;
        }
    }
}
