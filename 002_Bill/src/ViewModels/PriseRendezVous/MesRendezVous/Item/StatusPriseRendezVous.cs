namespace Bill.ViewModels.PriseRendezVous.MesRendezVous.Item
{
    /// <summary>
    /// Statut PriseRendezVous.
    /// </summary>
    public enum StatusPriseRendezVous
    {
        /// <summary>
        /// A venir.
        /// </summary>
        Upcoming,

        /// <summary>
        /// Passé.
        /// </summary>
        Passed
    }
}
