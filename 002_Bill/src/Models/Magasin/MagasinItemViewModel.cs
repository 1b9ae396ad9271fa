/*
 * Flattens a ReferentialMagasin into a store view model. The constructor copies identity, contact
 * and coordinate fields, converts each nested list into its display type, and wraps fuel readings.
 * Computed properties then split exceptional hours into openings and closures and expose flags the
 * view binds to. Name and the two analytics properties are virtual so subclasses can replace them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Bill.Business.Resources;
using Bill.Models.Referentials;
using Bill.Business.Services.Http;
using Bill.Utils.Extensions;
using Bill.Business.Models.Magasin;

namespace Bill.Models.Magasin
{
    public class MagasinItemViewModel : GenericResponse
    {
        /// <summary>
        /// Coordonnees is read without a check, so it must be non-null. The list inputs use ?.
        /// instead, so a missing list gives a null list here, not an empty one.
        /// </summary>
        public MagasinItemViewModel( ReferentialMagasin referentialMagasin) : base()
        {
            Id = referentialMagasin.Id;
            Name = referentialMagasin.Name;
            Concepts = referentialMagasin.Concepts?.Select(concept => new Concept(concept)).ToList();
            StationsServices = referentialMagasin.StationsServices?.Select(concept => new Concept(concept)).ToList();
            ReseauxSociaux = referentialMagasin.ReseauxSociaux?.Select(reseauSocial => new SocialNetwork(reseauSocial)).ToList();
            Address = referentialMagasin.Coordonnees.Address;
            City = referentialMagasin.Coordonnees.City;
            ZipCode = referentialMagasin.Coordonnees.ZipCode;
            Longitude = referentialMagasin.Coordonnees.Longitude;
            Latitude = referentialMagasin.Coordonnees.Latitude;
            Horaires = referentialMagasin.Horaires?.Select(horaire => new Horaire(horaire)).ToList();
            HorairesExceptionnels = referentialMagasin.HorairesExceptionnels?.Select(horaireExceptionnel => new Horaire(horaireExceptionnel)).ToList();
            Phone = referentialMagasin.Coordonnees.Phone;
            // InfoCarburants stays null when no fuel reading was sent; HasCarburant depends on
            // that.
            InfoCarburants = referentialMagasin.ReleveCarburants != null ? new InfoCarburants(referentialMagasin.ReleveCarburants) : null;
        }

        public string Id { get; set; }
        public virtual string Name { get; set; }
        public List<Concept> Concepts { get; set; }
        public List<Concept> StationsServices { get; set; }
        public List<SocialNetwork> ReseauxSociaux { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string ZipCode { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public List<Horaire> Horaires { get; set; }
        public string Phone { get; set; }
        public List<Horaire> HorairesExceptionnels { get; set; }

        /// <summary>
        /// Puts the address on the first line, then the zip code and city separated by a space. A
        /// null part becomes empty text.
        /// </summary>
        public string AddressToDisplay => $"{Address}{Environment.NewLine}{ZipCode} {City}";
        public virtual string GoogleAnalyticsShopType => "Hyper";
        public virtual string GoogleAnalyticsShopLabel => Name;

        /// <summary>
        /// Both lists are rebuilt on every read. They are empty, never null, when no exceptional
        /// hours were sent. Each entry lands in exactly one of the two lists, based on
        /// IsFermetureExceptionnel.
        /// </summary>
        public List<Horaire> OuvertureExceptionnels => HorairesExceptionnels == null ? new List<Horaire>() : HorairesExceptionnels.Where(horaire => !horaire.IsFermetureExceptionnel).ToList();

        public List<Horaire> FermetureExceptionnels => HorairesExceptionnels == null ? new List<Horaire>() : HorairesExceptionnels.Where(horaire => horaire.IsFermetureExceptionnel).ToList();

        public InfoCarburants InfoCarburants { get; set; }

        /// <summary>
        /// True only when a fuel-data object exists and holds at least one entry. A store without
        /// fuel data reports false.
        /// </summary>
        public bool HasCarburant => InfoCarburants != null && InfoCarburants.Carburants.Count > 0;

        /// <summary>
        /// Each flag rebuilds its filtered list just to test whether it has any entries.
        /// </summary>
        public bool HasOuvertureExceptionnel => OuvertureExceptionnels.Any();

        public bool HasFermetureExceptionnels => FermetureExceptionnels.Any();
    }
}
