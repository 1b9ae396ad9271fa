using System;
using Bill.Business.Core;
using Bill.Business.Models;
using Bill.Business.Resources;
using Bill.Business.Services.Http;
using Bill.Business.Utils.Helpers;
using Bill.Services;
using Bill.ViewModels.Home;
using Bill.Views.Home;

namespace Bill.ViewModels.PriseRendezVous
{
    public static class PrestationPageLoadErrorHandler
    {
        /// Format l'erreur pour afficher un popup "navigation - 'retour à la page précédente'"
        ///
        ///  @param response GenericResponse 
        ///  @param navigationService NavigationService
        public static void HandleOnPageLoadServerError(GenericResponse response, NavigationService navigationService)
        {

            // Formate le message d'erreur
            String msg = response.ErrorMsg;
           
            // Ajoute un message par défaut, si aucun message spécifique n'est défini
            if(!response.HasOtherTechnicalServerError()){
               // When the response has no other technical server error, its own message is
               // replaced by the generic technical error text.
               msg = TextResources.Technical_Server_Error;
            }

            // Affiche un popup avec le message d'erreur, et le bouton OK qui permet de retourner à la page précédente
            MessageHelper.DisplayInformation(string.Empty, msg, () => { navigationService.Pop(); } );
        }
    }
}
