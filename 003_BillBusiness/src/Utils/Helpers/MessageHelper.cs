/*
 * Shows Xamarin.Forms alerts on the current MainPage through ThreadHelper.InvokeOnUIThread, which
 * runs the alert at once on the main thread and queues it from any other thread. The methods
 * return before the user answers, and a callback runs only after the alert is dismissed.
 */
using System;
using Xamarin.Forms;
using ME = Bill.Business.Resources.TextResources;

namespace Bill.Business.Utils.Helpers
{
    public static class MessageHelper
    {
        /// <summary>
        /// actionOnResponse receives true when the accept button is pressed. Null or empty button
        /// texts fall back to the shared resource strings.
        /// </summary>
        public static void DisplayConfirmation(string title, string content, Action<bool> actionOnResponse,string acceptText = null, string cancelText = null)
        {
            ThreadHelper.InvokeOnUIThread(async () =>
            {
                bool response = await Application.Current.MainPage.DisplayAlert(
                    title,
                    content,
                    string.IsNullOrEmpty(acceptText)?ME.Commun_PopUp_Oui:acceptText,
                    string.IsNullOrEmpty(cancelText) ? ME.Commun_PopUp_Non : cancelText);

                actionOnResponse?.Invoke(response);
            });
        }

        public static void DisplayInformation(string title, string content, Action actionOnContinue = null)
        {
            ThreadHelper.InvokeOnUIThread(async () =>
            {
                await Application.Current.MainPage.DisplayAlert(
                    title,
                    content,
                    ME.Commun_PopUp_OK);

                actionOnContinue?.Invoke();
            });
        }

        /// <summary>
        /// Lets the caller set the single button's text instead of using the shared OK resource
        /// string.
        /// </summary>
        public static void DisplayInformation(string title, string content, string acceptText, Action actionOnContinue = null)
        {
            ThreadHelper.InvokeOnUIThread(async () =>
            {
                await Application.Current.MainPage.DisplayAlert(
                    title,
                    content,
                    acceptText);

                actionOnContinue?.Invoke();
            });
        }

        public static void DisplayError(string title, string content, Action actionOnContinue = null)
        {
            ThreadHelper.InvokeOnUIThread(async () =>
            {
                await Application.Current.MainPage.DisplayAlert(
                    title,
                    content,
                    ME.Commun_PopUp_OK);

                actionOnContinue?.Invoke();
            });
        }

        /// <summary>
        /// Uses only resource strings and takes no callback.
        /// </summary>
        public static void DisplayNotImplemented()
        {
            ThreadHelper.InvokeOnUIThread(async () =>
            {
                await Application.Current.MainPage.DisplayAlert(
                    ME.Commun_NonImplemente_Titre,
                    ME.Commun_NonImplemente_Message,
                    ME.Commun_PopUp_OK);
            });
        }
    }
}
