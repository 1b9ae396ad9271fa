namespace Bill.ViewModels.Scan
{
    /// <summary>
    /// Interface pour les écrans avec une gestion du scan
    /// </summary>
    public interface IScanListener
    {
        /// <summary>
        /// Retour du scan de la caméra
        /// </summary>
        /// <param name="result">
        /// le résultat du scan.
        /// </param>
        void GotScanResult(ScanResult result);
    }
}
