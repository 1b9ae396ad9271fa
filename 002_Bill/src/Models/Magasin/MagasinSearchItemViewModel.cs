using System;
using Bill.Business.Models.Magasin;
using Bill.Business.Services.Statistics;
using Xamarin.Essentials;

namespace Bill.Models.Magasin
{
    /// <summary>
    /// One store of the store pickers (onboarding, change of store, map), built from the store
    /// search list; the "around" groups copy it with DisplayDistance and the Distance in km.
    /// </summary>
    public class MagasinSearchItemViewModel : IAnalyticsMagasinSelectionEvent
    {
        public MagasinSearchItemViewModel()
        {
        }

        public MagasinSearchItemViewModel(MagasinSearchResponse magasin)
        {
            Id = magasin.Id;
            Name = magasin.Name;
            Adress = magasin.Coordonnees.Address;
            City = magasin.Coordonnees.City;
            ZipCode = magasin.Coordonnees.ZipCode;
            Departement = magasin.Coordonnees.Departement;
            Longitude = magasin.Coordonnees.Longitude;
            Latitude = magasin.Coordonnees.Latitude;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Adress { get; set; }
        public string City { get; set; }
        public string ZipCode { get; set; }
        public string Departement { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }

        public bool DisplayDistance { get; set; }

        /// <summary>
        /// Kilometres, shown when DisplayDistance is set.
        /// </summary>
        public double Distance { get; set; }

        public string DistanceFormat => $"{Distance:0.0} km";

        public string ZipAndCity => $"{ZipCode} {City}";

        public string CompleteAddress => $"{Adress} {ZipAndCity}";

        /// <summary>
        /// The store type the analytics events carry, as for every store of the search list.
        /// </summary>
        public string Type => "Hyper";

        public double DistanceFromPosition(double latitude, double longitude)
        {
            return Location.CalculateDistance(latitude, longitude, Latitude, Longitude, DistanceUnits.Kilometers);
        }

        /// <summary>
        /// Kilometres from the current store, which must be set.
        /// </summary>
        public double DistanceFromCurrentMagasin =>
            DistanceFromPosition(AppContext.Context.CurrentMagasin.Coordonnees.Latitude, AppContext.Context.CurrentMagasin.Coordonnees.Longitude);
    }
}
