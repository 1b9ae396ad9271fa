using System;
using Bill.Data;
using Xamarin.Forms;

namespace Bill.Utils.Helpers
{
    /// <summary>
    /// Each method returns as soon as the popup is scheduled, not when the user closes it. Any
    /// follow-up work belongs in the callback.
    /// </summary>
    public static class MessageHelper
    {
        #region Methodes

        /// <summary>
        /// Permet d'afficher une popup classique avec des boutons oui et non.
        /// </summary>
        /// <param name="title">Le titre de la popup.</param>
        /// <param name="content">Le contenu de la popup.</param>
        /// <param name="actionOnResponse">
        /// L'action à executer à la sélection de l'utilisateur.
        /// Ce paramètre est de type bool : true lors que la réponse est oui et false dans le cas contraire.
        /// </param>
        /// <param name="acceptText">Le texte du bouton Oui</param>
        /// <param name="cancelText">Le texte du bouton Non</param>
        public static void DisplayConfirmation(string title, string content, Action<bool> actionOnResponse, string acceptText = null, string cancelText = null)
        {
            ThreadHelper.InvokeOnUIThread(async () =>
            {
                // A null or empty label falls back to the shared Oui and Non texts, so a caller
                // can customise just one button.
                bool response = await Application.Current.MainPage.DisplayAlert(title, content,
                    string.IsNullOrEmpty(acceptText) ? TextResources.Commun_PopUp_Oui : acceptText,
                    string.IsNullOrEmpty(cancelText) ? TextResources.Commun_PopUp_Non : cancelText);

                // The callback receives true for the accept button and false for the cancel
                // button. A null callback is skipped.
                actionOnResponse?.Invoke(response);
            });
        }

        /// <summary>
        /// Permet d'afficher une popup contenant un message d'information destinée à l'utilisateur,
        /// accompagnée d'un unique bouton "Ok".
        /// </summary>
        /// <param name="title">Le titre de la popup.</param>
        /// <param name="content">Le contenu de la popup.</param>
        /// <param name="actionOnContinue">L'action à executer si un bouton est associé à la popup.</param>
        public static void DisplayInformation(string title, string content, Action actionOnContinue = null)
        {
            ThreadHelper.InvokeOnUIThread(async () =>
            {
                // The callback runs only after the user has closed the popup.
                await Application.Current.MainPage.DisplayAlert(title, content, TextResources.Commun_PopUp_OK);
                actionOnContinue?.Invoke();
            });
        }

        /// <summary>
        /// Permet d'afficher une popup contenant un message d'information destinée à l'utilisateur,
        /// accompagnée d'un unique bouton.
        ///
        /// <para>
        /// Le texte associé au bouton est par defaut "Ok".
        /// Cependant, si une chaine est fournie, c'est celle-ci qui sera utilisée.
        /// </para>
        /// </summary>
        /// <param name="title">Le titre de la popup.</param>
        /// <param name="content">Le contenu de la popup.</param>
        /// <param name="acceptText">Le texte du bouton.</param>
        /// <param name="actionOnContinue">L'action à executer si un bouton est associé à la popup.</param>
        public static void DisplayInformation(string title, string content, string acceptText, Action actionOnContinue = null)
        {
            ThreadHelper.InvokeOnUIThread(async () =>
            {
                // acceptText is passed as given. Unlike DisplayConfirmation, there is no fallback
                // to the shared OK label here.
                await Application.Current.MainPage.DisplayAlert(title, content, acceptText);
                actionOnContinue?.Invoke();
            });
        }

        /// <summary>
        /// Permet d'afficher une popup contenant un message d'erreur associé à un problème technique
        /// rencontré précédement par l'utilisateur, accompagnée d'un unique bouton "Ok".
        /// </summary>
        /// <param name="title">Le titre de la popup.</param>
        /// <param name="content">Le contenu de la popup.</param>
        /// <param name="actionOnContinue">L'action à executer si un bouton est associé à la popup.</param>
        public static void DisplayError(string title, string content, Action actionOnContinue = null)
        {
            ThreadHelper.InvokeOnUIThread(async () =>
            {
                // Same display as the information popup, using the shared OK label.
                await Application.Current.MainPage.DisplayAlert(title, content, TextResources.Commun_PopUp_OK);
                actionOnContinue?.Invoke();
            });
        }

        #endregion
    }
}
