/*
 * A fuel entry that can be ticked as a favourite and marked available or not.
 */
using Bill.Business.Models.Referentials;
using Bill.ViewModels.Magasin;

namespace Bill.ViewModels.Home.HomeCarburant
{
    public class CarburantFavorisItemViewModel : CarburantItemViewModel
    {
        // #PROPERTIES
        public bool IsSelected { get; set; }
        public bool IsDisponible { get; }

        // #CONSTRUCTORS
        public CarburantFavorisItemViewModel(CarburantResponse carburantResponse) : base(carburantResponse)
        {
            // Built from a server response, so always available.
            IsDisponible = true;
        }
        
        /// <summary>
        /// Used for a fuel with only a title and no response behind it.
        /// </summary>
        public static CarburantFavorisItemViewModel CreateNotAvailableCarburant(string title)
        {
            return new CarburantFavorisItemViewModel(title, false);
        }
        
        public CarburantFavorisItemViewModel(string title, bool isDisponible) : base(title)
        {
            IsDisponible = isDisponible;
        }
    }
}
