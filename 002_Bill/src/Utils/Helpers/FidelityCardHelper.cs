using Bill.Business.Utils.Helpers;
using Bill.Business.Resources;
using Bill.Services;
using Bill.ViewModels.Compte.ResetPassword;

namespace Bill.Utils.Helpers
{
    /// <summary>
    /// Helper dédiées uniquement aux fonctions métiers associé à la Carte de fidélité.
    /// </summary>
    public static class FidelityCardHelper
    {
        /// <summary>
        /// Demande confirmation à l'utilisateur puis ouvre la page de réinitialisation du code secret de la carte de fidélité.
        /// </summary>
        /// <param name="navigationService">Le service doit être instancié</param>
        public static void ForgetSecretCodeFidelityCard(NavigationService navigationService)
        {


            // The reset page is pushed only after the user accepts; cancelling does nothing. The
            // callback runs once the popup closes, so navigationService must still be usable at
            // that point.
            MessageHelper.DisplayConfirmation(TextResources.MasquerNumCarteFid_OublieCode_Titre,
                TextResources.MasquerNumCarteFid_OublieCode_Description,
                answer =>
                {
                    if (answer)
                    {
                        var vm = new ResetPasswordFidelityCardViewModel();
                        // Parameters are passed by string key, so a misspelt key is not caught at
                        // compile time.
                        vm.AddParameter("Url", "https://reinitialisation-code.example/demande");
                        vm.AddParameter("Title", TextResources.CodeSecret_Oublie_Title);
                        navigationService.PushModal(vm);
                    }

                }, TextResources.MasquerNumCarteFid_OublieCode_OK, TextResources.MasquerNumCarteFid_OublieCode_Annuler);
        }
    }
}
