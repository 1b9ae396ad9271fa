using System.Collections.Generic;

namespace Bill.ViewModels.PriseRendezVous
{
    /// <summary>
    /// Contains static variable that are used by the appointment / booking / "prise rdv" pages
    /// </summary>
    public class PriseRendezVousViewModelData
    {
        /// <summary>
        /// This class contains all static variable related to the appointment conceptProvider concept data store
        /// </summary>
        public class ConceptData
        {
            /// <summary>
            /// These static fields are shared by every booking page and persist until ResetData is
            /// called, so each field holds the value from the latest step.
            /// </summary>
            public static string ConceptId;
            public static string ConceptName;
            public static string ConceptAddress;
        }

       


        /// <summary>
        /// This class contains all static variable related to the appointment prestation category data store
        /// </summary>
        public class PrestationCategoryData
        {
            public static string PrestationCategoryId;
            public static string PrestationCategoryTitle;
        }

        /// <summary>
        /// This class contains all static variable related to the appointment prestation data store
        /// </summary>
        public class PrestationData
        {
            public static string PrestationId;
            public static string PrestationTitle;
            public static string PrestationDuration;
        }

  
    

        /// <summary>
        /// SelectedDateTime is null until a date and time have been chosen.
        /// </summary>
        public class PrestationSelectDateTimeData
        {
            // Variable static contenant la date et l'heure choisie pr rdv
            public static System.DateTime? SelectedDateTime;

        }


        /// <summary>
        /// This class contains all static variable related to the appointment contact details data store
        /// </summary>
        public class ContactDetailsData
        {
            public static string Email;
            public static string MobileNumber;
            public static string PhoneNumber;

            public static string FirstName;
            public static string LastName;
            public static string PostalCode;
            public static string City;
            /** @var string */
            public static string Immatriculation;
            public static string MarqueModel;
            public static Dictionary<object, string> PneusList;
            /** @var string */
            public static string SelectedPneu;
            public static System.DateTime? DateDeMiseEnCirculation;
            public static string KilometrageActuel;
            /** @var string */
            public static string Commentaires;
        }
        
        /// <summary>
        /// This resets the whole booking flow to its defaults. Strings become empty rather than
        /// null, while PneusList and the dates become null.
        /// </summary>
        public static void ResetData()
        {
            
            /********* GENERIC *******
             */
            ConceptData.ConceptId=string.Empty;
            ConceptData.ConceptName=string.Empty;
            ConceptData.ConceptAddress=string.Empty;

            PrestationCategoryData.PrestationCategoryId = string.Empty;
            PrestationCategoryData.PrestationCategoryTitle = string.Empty;
            
            PrestationData.PrestationId=string.Empty;
            PrestationData.PrestationTitle=string.Empty;
            PrestationData.PrestationDuration=string.Empty;

            PrestationSelectDateTimeData.SelectedDateTime=null;

            /********** contact details  ********/
            ContactDetailsData.Email=string.Empty;
            ContactDetailsData.MobileNumber=string.Empty;
            ContactDetailsData.PhoneNumber=string.Empty;


            ContactDetailsData.FirstName=string.Empty;
            ContactDetailsData.LastName =string.Empty;
            ContactDetailsData.PostalCode =string.Empty;
            ContactDetailsData.City =string.Empty;
            ContactDetailsData.Immatriculation =string.Empty;
            ContactDetailsData.MarqueModel =string.Empty;
            ContactDetailsData.PneusList = null;
            ContactDetailsData.SelectedPneu =string.Empty;
            ContactDetailsData.DateDeMiseEnCirculation =null;
            ContactDetailsData.KilometrageActuel =string.Empty;
            ContactDetailsData.Commentaires =string.Empty;
        }
    }
}
