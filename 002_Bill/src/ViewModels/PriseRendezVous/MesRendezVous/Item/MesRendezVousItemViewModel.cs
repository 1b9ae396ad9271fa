using System;
using Bill.Business.Core;
using Bill.Business.Models.PriseRendezVous.MesRendezVous;
using Bill.Business.Resources;
using Xamarin.Forms;

namespace Bill.ViewModels.PriseRendezVous.MesRendezVous.Item
{
    /// <summary>
    /// Row model for one booked appointment, copied from a RendezVousItemResponse; all actions come
    /// from the owning list as shared commands that take the item as parameter.
    /// </summary>
    public class MesRendezVousItemViewModel
    {
        /// <summary>
        /// Id Rendez-Vous
        /// </summary>
        public string IdRendezVous { get; }

        /// <summary>
        /// Id Prestation
        /// </summary>
        public string IdPrestation { get; }

        /// <summary>
        /// Id Prestataire
        /// </summary>
        public string IdPrestataire { get; }

        /// <summary>
        /// Libellé de la prestation
        /// </summary>
        public string LibellePrestation { get; }

        /// <summary>
        /// Libelle de la category
        /// </summary>
        public string LibelleCategoriePrestation { get; }

        /// <summary>
        /// Type de l'icône
        /// </summary>
        public string IconType { get; }

        /// <summary>
        /// Icône de la drawer
        /// </summary>
        public string IconResourceUrl => PrestationIconUtils.IconTypeToResourceUrl(IconType, false);

        /// <summary>
        /// Creneau du RDV
        /// </summary>
        public string CreneauRendezVous { get; }

        /// <summary>
        /// Nom concept
        /// </summary>
        public string ConceptName { get; }

        /// <summary>
        /// Status de la prise de rdv
        /// </summary>
        public StatusPriseRendezVous StatusPriseRendezVous { get; }

        /// <summary>
        /// Indique si les entête du rendez-vous est visible
        /// </summary>
        public bool IsHeaderVisible { get; set; }

        /// <summary>
        /// Address concept
        /// </summary>
        public string ConceptAddress { get; }

        /// <summary>
        /// PhoneNumber concept
        /// </summary>
        public string ConceptPhoneNumber { get; }

        /// <summary>
        /// Latitude concept
        /// </summary>
        public double Latitude { get; }

        /// <summary>
        /// Longitude concept
        /// </summary>
        public double Longitude { get; }

        /// <summary>
        /// Information complémentaire véhicule
        /// </summary>
        public string InfosVehicule { get; }

        /// <summary>
        /// Ics string
        /// </summary>
        public string IcsString { get; }

        /// <summary>
        /// Partager rendezvous command
        /// </summary>
        public Command<MesRendezVousItemViewModel> ShareRendezVousCommand { get; }

        /// <summary>
        /// Se diriger vers le concept command
        /// </summary>
        public Command<MesRendezVousItemViewModel> DirectionConceptCommand { get; }

        /// <summary>
        /// Appeler le concept command
        /// </summary>
        public Command<MesRendezVousItemViewModel> CallConceptCommand { get; }

        /// <summary>
        /// Ajouter à mon agenda command
        /// </summary>
        public Command<MesRendezVousItemViewModel> AddToCalendarCommand { get; }

        /// <summary>
        /// Annuler le rendez-vous
        /// </summary>
        public CommandAsync<MesRendezVousItemViewModel> CancelRendezVousCommand { get; }

        /// <summary>
        /// Aller au detail du rendez-vous command
        /// </summary>
        public Command<MesRendezVousItemViewModel> GoToRendezVousDetailCommand { get; }

        /// <summary>
        /// The commands are injected rather than built here so that every row runs the same handler
        /// and the owner decides what share, directions, call, calendar, cancel and detail do.
        /// </summary>
        public MesRendezVousItemViewModel
        (
            RendezVousItemResponse rendezVous,
            StatusPriseRendezVous statusPriseRendezVous,
            Command<MesRendezVousItemViewModel> shareRendezVousCommand,
            Command<MesRendezVousItemViewModel> directionConceptCommand,
            Command<MesRendezVousItemViewModel> callConceptCommand,
            Command<MesRendezVousItemViewModel> addToCalendarCommand,
            CommandAsync<MesRendezVousItemViewModel> cancelRendezVousCommand,
            Command<MesRendezVousItemViewModel> goToRendezVousDetailCommand
        )
        {
            // Values are copied once; later changes to the response object are not reflected, and
            // only IsHeaderVisible can be changed afterwards.
            IdRendezVous = rendezVous.IdRendezVous;
            IdPrestation = rendezVous.IdPrestation;
            IdPrestataire = rendezVous.IdPrestataire;
            LibellePrestation = rendezVous.LibellePrestation;
            LibelleCategoriePrestation = rendezVous.LibelleCategoriePrestation;
            IconType = rendezVous.IconType;
            // CreneauRendezVous is kept as the server-formatted string, so no date parsing or
            // local time conversion happens in this class.
            CreneauRendezVous = rendezVous.CreneauRendezVous;
            ConceptName = rendezVous.ConceptName;
            ConceptAddress = rendezVous.ConceptAddress;
            ConceptPhoneNumber = rendezVous.ConceptPhoneNumber;
            // Latitude and Longitude are doubles taken as given, so a response without coordinates
            // yields whatever default the response model holds, possibly 0.
            Latitude = rendezVous.Latitude;
            Longitude = rendezVous.Longitude;
            InfosVehicule = rendezVous.InfosVehicule;
            // IcsString is kept as received, for the calendar command to use.
            IcsString = rendezVous.IcsString;

            // Status is passed separately because it is not part of RendezVousItemResponse.
            StatusPriseRendezVous = statusPriseRendezVous;

            ShareRendezVousCommand = shareRendezVousCommand;
            DirectionConceptCommand = directionConceptCommand;
            CallConceptCommand = callConceptCommand;
            AddToCalendarCommand = addToCalendarCommand;
            // Cancel is the only asynchronous command, so the owner can await the server call
            // before updating the list.
            CancelRendezVousCommand = cancelRendezVousCommand;
            GoToRendezVousDetailCommand = goToRendezVousDetailCommand;
        }
    }
}
