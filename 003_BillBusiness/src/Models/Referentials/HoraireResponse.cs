using System;
using Newtonsoft.Json;

namespace Bill.Business.Models.Referentials
{
    /// <summary>
    /// Opening hours for one day, split into a morning and an afternoon range. A null bound means
    /// that range is not open, and Day stays text as sent.
    /// </summary>
    public class HoraireResponse
    {
        /// <summary>
        /// Represente l'indice du jour en commencant par 0 (lundi) 
        /// </summary>
        [JsonProperty("Jour")]
        public string Day { get; set; }

        /// <summary>
        /// Le libelle horaire exceptionel (s'il y en a un, Fermé le Samedi 28 Juin par Exemple)
        /// </summary>
        [JsonProperty("LibelleHoraire")]
        public string Label { get; set; }

        /// <summary>
        /// Le debut du crenau horaire du matin
        /// </summary>
        [JsonProperty("OuvertureMatin")]
        public TimeSpan? HoraireDebutMatin { get; set; }

        /// <summary>
        /// Fin de l'intervalle horaire du matin
        /// </summary>
        [JsonProperty("FermetureMatin")]
        public TimeSpan? HoraireFinMatin { get; set; }

        /// <summary>
        /// Debut de l'intervalle horaire de l'apres midi
        /// </summary>
        [JsonProperty("OuvertureApresMidi")]
        public TimeSpan? HoraireDebutAprem { get; set; }

        /// <summary>
        /// Fin de l'intervalle horaire de l'apre midi
        /// </summary>
        [JsonProperty("FermetureApresMidi")]
        public TimeSpan? HoraireFinAprem { get; set; }
    }
}
