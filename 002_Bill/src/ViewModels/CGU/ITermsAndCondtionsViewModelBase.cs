using Xamarin.Forms;

namespace Bill.ViewModels.CGU
{
    /// <summary>
    /// Interface permettant l'affichage de CGU.
    /// </summary>
    public interface ITermsAndCondtionsViewModelBase
    {
        /// <summary>
        /// Obtient ou défini le titre de la page des CGU.
        /// </summary>
        string PageTitle { get; set; }

        /// <summary>
        /// Obtient ou défini la source html qui sera affichée sur la page.
        /// </summary>
        HtmlWebViewSource HtmlContent { get; set; }
    }
}
