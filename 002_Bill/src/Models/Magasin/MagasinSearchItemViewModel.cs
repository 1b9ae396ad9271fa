using System.Globalization;
using Bill.Business.Services.Statistics;
using Xamarin.Essentials;

namespace Bill.Models.Magasin
{
    /// <summary>
    /// A store of the store search lists: its name and address, its district (the list groups by
    /// it) and, in the "around" group, its distance in kilometres.
    /// </summary>
    public class MagasinSearchItemViewModel : IAnalyticsMagasinSelectionEvent
    {
        public MagasinSearchItemViewModel()
        {
        }

        public MagasinSearchItemViewModel(Bill.Business.Models.Magasin.MagasinSearchResponse magasin)
        {
            Id = magasin.Id;
            Name = magasin.Name;
            Type = magasin.Type;
            Adress = magasin.Coordonnees?.Address;
            City = magasin.Coordonnees?.City;
            ZipCode = magasin.Coordonnees?.ZipCode;
            Departement = magasin.Coordonnees?.Departement;
            Latitude = magasin.Coordonnees?.Latitude ?? 0;
            Longitude = magasin.Coordonnees?.Longitude ?? 0;
        }

        public string Id { get; set; }

        public string Name { get; set; }

        public string Type { get; set; } = "Hyper";

        public string Adress { get; set; }

        public string City { get; set; }

        public string ZipCode { get; set; }

        public string Departement { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string ZipAndCity => $"{ZipCode} {City}";

        public string CompleteAddress => $"{Adress} {ZipAndCity}";

        public bool DisplayDistance { get; set; }

        /// <summary>
        /// Kilometres, shown when DisplayDistance is set.
        /// </summary>
        public double Distance { get; set; }

        public string DistanceFormat => Distance.ToString("0.#", CultureInfo.GetCultureInfo("fr-FR")) + " km";

        public double DistanceFromPosition(double latitude, double longitude)
        {
            return Location.CalculateDistance(latitude, longitude, Latitude, Longitude, DistanceUnits.Kilometers);
        }

        /// <summary>
        /// Kilometres from the current store; with no current store every store is as far.
        /// </summary>
        public double DistanceFromCurrentMagasin
        {
            get
            {
                var coordonnees = AppContext.Context.CurrentMagasin?.Coordonnees;
                return coordonnees == null ? 0 : DistanceFromPosition(coordonnees.Latitude, coordonnees.Longitude);
            }
        }
    }
}
