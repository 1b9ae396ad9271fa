/*
 * Flattens a ReferentialMagasin into bindable store data. Concept, station, social network and
 * opening-hour lists are mapped into their own view models, and address, coordinates and phone are
 * copied from Coordonnees. Exceptional hours are split by IsFermetureExceptionnel into openings
 * and closures, and the Has properties derive display flags from those lists. Name and the
 * analytics shop type and label are virtual, so subclasses can override what analytics reports.
 */
using Bill.Business.Core;
using Bill.Business.Models.Magasin;
using Bill.Business.Models.Referentials;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bill.ViewModels.Magasin
{
    public class MagasinItemViewModel : GenericResponse, IAnalyticsMagasinEvent
    {
        public string Id { get; set; }
        public virtual string Name { get; set; }
        public List<ConceptItemViewModel> Concepts { get; set; }
        public List<ConceptItemViewModel> StationsServices { get; set; }
        /// <summary>
        /// True only when StationsServices is non-null and holds at least one entry; comparing to
        /// true turns the null produced by ?. into false.
        /// </summary>
        public bool HasStationService => StationsServices?.Any() == true;
        /// <summary>
        /// A null StationsServices yields a null Count, which is not equal to 1, so the result is
        /// false.
        /// </summary>
        public bool HasOnlyOneStationService => StationsServices?.Count == 1;
        public List<SocialNetwork> ReseauxSociaux { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string ZipCode { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public List<Horaire> Horaires { get; set; }
        public string Phone { get; set; }
        public List<Horaire> HorairesExceptionnels { get; set; }
        public virtual string GoogleAnalyticsShopType => "Hyper";
        public virtual string GoogleAnalyticsShopLabel => Name;
        /// <summary>
        /// Produces two lines: for Address A, ZipCode Z and City C it gives "A", a newline, then "Z
        /// C".
        /// </summary>
        public string AddressToDisplay => $"{Address}{Environment.NewLine}{ZipCode} {City}";
        /// <summary>
        /// Builds a new filtered list on each read and returns an empty list when
        /// HorairesExceptionnels is null, so callers never receive null.
        /// </summary>
        public List<Horaire> OuvertureExceptionnels
        {
            get
            {
                if (HorairesExceptionnels == null)
                {
                    return new List<Horaire>();
                }

                return HorairesExceptionnels.Where(horaire => !horaire.IsFermetureExceptionnel).ToList();
            }
        }
        /// <summary>
        /// Mirror of OuvertureExceptionnels: keeps only entries flagged IsFermetureExceptionnel,
        /// and is empty when HorairesExceptionnels is null.
        /// </summary>
        public List<Horaire> FermetureExceptionnels
        {
            get
            {
                if (HorairesExceptionnels == null)
                {
                    return new List<Horaire>();
                }

                return HorairesExceptionnels.Where(horaire => horaire.IsFermetureExceptionnel).ToList();
            }
        }
        public InfoCarburantsViewModel InfoCarburants { get; set; }
        /// <summary>
        /// Uses the same test as HasStationService and does not look at InfoCarburants.
        /// </summary>
        public bool HasCarburant => StationsServices?.Any() == true;
        public bool HasOuvertureExceptionnel => OuvertureExceptionnels.Any();
        public bool HasFermetureExceptionnels => FermetureExceptionnels.Any();
        public bool HasMapMagasin { get; }
        public MagasinItemViewModel(ReferentialMagasin referentialMagasin)
        {
            Id = referentialMagasin.Id;
            Name = referentialMagasin.Name;
            Concepts = referentialMagasin.Concepts?.Select(concept => new ConceptItemViewModel(concept)).ToList();
            // Keeps only stations whose ReleveCarburants holds at least one carburant; stations
            // with a null ReleveCarburants or Carburants list are dropped.
            StationsServices = referentialMagasin.StationsServices?.Where(station => station.ReleveCarburants?.Carburants?.Any() == true).Select(concept => new ConceptItemViewModel(concept)).ToList();
            ReseauxSociaux = referentialMagasin.ReseauxSociaux?.Select(reseauSocial => new SocialNetwork(reseauSocial)).ToList();
            Address = referentialMagasin.Coordonnees.Address;
            City = referentialMagasin.Coordonnees.City;
            ZipCode = referentialMagasin.Coordonnees.ZipCode;
            Longitude = referentialMagasin.Coordonnees.Longitude;
            Latitude = referentialMagasin.Coordonnees.Latitude;
            Horaires = referentialMagasin.Horaires?.Select(horaire => new Horaire(horaire)).ToList();
            HorairesExceptionnels = referentialMagasin.HorairesExceptionnels?.Select(horaireExceptionnel => new Horaire(horaireExceptionnel)).ToList();
            Phone = referentialMagasin.Coordonnees.Phone;
            HasMapMagasin = referentialMagasin.HasMapMagasin;
            // InfoCarburants is null when the referential has no ReleveCarburants.
            InfoCarburants = referentialMagasin.ReleveCarburants != null ? new InfoCarburantsViewModel(referentialMagasin.ReleveCarburants) : null;
        }
    }
}
