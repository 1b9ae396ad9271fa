/*
 * Chooses, for each appointment item in a list, one of two templates set on this selector, based
 * on the item's status.
 */
using Xamarin.Forms;
using Bill.ViewModels.PriseRendezVous.MesRendezVous.Item;

namespace Bill.Views.PriseRendezVous.MesRendezVous
{
    public class RendezVousDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// If left unset, OnSelectTemplate returns null for upcoming items.
        /// </summary>
        public DataTemplate UpcomingTemplate { get; set; }

        public DataTemplate PassedTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Items must be MesRendezVousItemViewModel; any other type makes this cast throw.
            MesRendezVousItemViewModel itemModel = (MesRendezVousItemViewModel)item;
            // Every status other than Upcoming gets PassedTemplate.
            return itemModel.StatusPriseRendezVous == StatusPriseRendezVous.Upcoming
                ? UpcomingTemplate
                : PassedTemplate;
        }
    }
}
