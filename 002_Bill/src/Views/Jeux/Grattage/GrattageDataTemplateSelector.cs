/*
 * Chooses each scratch-card item's display template: unplayed items get their own template, and
 * played items split into win or lost templates.
 */
using Bill.ViewModels.Jeux.Grattage;
using Xamarin.Forms;

namespace Bill.Views.Jeux.Grattage
{
    public class GrattageDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate WinItemTemplate { get; set; }

        public DataTemplate NotPlayedItemTemplate { get; set; }

        public DataTemplate LostItemTemplate { get; set; }
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Every bound item must be a ScratchingCardItemViewModel, or this cast throws.
            ScratchingCardItemViewModel itemViewModel = (ScratchingCardItemViewModel)item;
            // Checked first, so an unplayed item never reaches the IsWinner test.
            if (itemViewModel.IsNotPlayed)
            {
                return NotPlayedItemTemplate;
            }

            return itemViewModel.IsWinner ? WinItemTemplate : LostItemTemplate;
        }
    }
}
