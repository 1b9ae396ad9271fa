namespace Bill.Business.Models.Jeux
{
    public enum TirageStatus
    {
        /// <summary>
        /// Implicit numbering starts at 0, so PasDeTirage is the default value. Reordering members
        /// changes their numbers.
        /// </summary>
        PasDeTirage,
        PasDAchats,
        JeuAccessible,
        JeuInAccessible,

        /// <summary>
        /// The same states under the names the second generation (WekoHomeInfo) reads and sends.
        /// </summary>
        EnCours = JeuAccessible,
        JeuMaintenance = JeuInAccessible,
        AucunTirage = PasDeTirage
    }
}
