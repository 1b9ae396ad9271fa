/*
 * Shows alerts and action sheets on Application.Current.MainPage. Every member except
 * DisplayActionSheet first moves to the main thread. The void overloads go through
 * ThreadHelper.InvokeOnUIThread and run their optional callback with the user's answer after the
 * alert closes, so the caller continues without waiting. The ...Async overloads use
 * Device.InvokeOnMainThreadAsync and return the answer as a task. Cancel buttons default to
 * Commun_Confirmation_Annuler, and OK buttons default to Commun_Confirmation_Ok or
 * Commun_Message_Ok.
 */
using System;
using System.Threading.Tasks;
using OneTrust.Clients;
using OneTrust.Resources;
using Xamarin.Forms;

namespace OneTrust.Helpers
{
    internal static class MessageHelper
    {
        /// <summary>
        /// The callback gets true when the user taps the confirm button and false on cancel; a null
        /// callback is skipped.
        /// </summary>
        internal static void DisplayConfirmation(string title, string content, Action<bool> actionOnResponse)
		{
			ThreadHelper.InvokeOnUIThread(async () =>
			{
				var response = await DisplayOkCancelAlert(title, content);
				actionOnResponse?.Invoke(response);
			});
		}

        /// <summary>
        /// The async callback is awaited inside the UI-thread lambda, so the caller still returns
        /// before the user answers.
        /// </summary>
        internal static void DisplayConfirmation(string title, string content, Func<bool, Task> asyncActionOnResponse)
        {
            ThreadHelper.InvokeOnUIThread(async () =>
            {
                var response = await DisplayOkCancelAlert(title, content);
                await asyncActionOnResponse?.Invoke(response);
            });
        }


		/// <summary>
		/// Does not switch threads, so the caller must already be on the main thread; the task
		/// gives back the text of the tapped action.
		/// </summary>
		internal static Task<string> DisplayActionSheet(string title, string[] actions)
        {
            return Application.Current.MainPage.DisplayActionSheet(title, TextResources.Commun_Confirmation_Annuler, null, actions);
        }

        private static async Task<bool> DisplayOkCancelAlert(string title, string content)
        {
            return await Application.Current.MainPage.DisplayAlert(title, content, TextResources.Commun_Confirmation_Ok, TextResources.Commun_Confirmation_Annuler);
        }

        /// <summary>
        /// Unlike DisplayConfirmation, this can be awaited: the task completes with the user's
        /// answer once the alert closes.
        /// </summary>
        internal static Task<bool> DisplayConfirmationAsync(string title, string content)
		{
            return Device.InvokeOnMainThreadAsync(async () => await Application.Current.MainPage.DisplayAlert(title, content, TextResources.Commun_Confirmation_Ok, TextResources.Commun_Confirmation_Annuler));
		}

		internal static Task<bool> DisplayConfirmationAsync(string title, string content, string acceptText, string cancelText)
		{
            return Device.InvokeOnMainThreadAsync(async () => await Application.Current.MainPage.DisplayAlert(title, content, acceptText, cancelText));
		}

        /// <summary>
        /// One-button alert with a caller-chosen button label. actionOnContinue runs only after the
        /// user dismisses it, and an async lambda passed here runs as async void.
        /// </summary>
        internal static void DisplayInformation(string title, string content, string action, Action actionOnContinue = null)
        {
			ThreadHelper.InvokeOnUIThread(async () =>
			{
                await Application.Current.MainPage.DisplayAlert(title, content, action);
                actionOnContinue?.Invoke();
			});
        }

        public static Task DisplayInformationAsync(string title, string content)
        {
            return Device.InvokeOnMainThreadAsync(() => Application.Current.MainPage.DisplayAlert(title, content, TextResources.Commun_Message_Ok));
        }

        internal static void DisplayInformation(string title, string content, Func<Task> asyncActionOnResponse)
        {
            ThreadHelper.InvokeOnUIThread(async () =>
            {
                await Application.Current.MainPage.DisplayAlert(title, content, TextResources.Commun_Message_Ok);
                await asyncActionOnResponse?.Invoke();
            });
        }

        /// <summary>
        /// With cancelText null the alert has one button and the callback always gets true; with
        /// cancelText set it gets the user's choice.
        /// </summary>
        internal static void DisplayError(string title, string content, Action<bool> actionOnContinue = null, string acceptText = null, string cancelText = null)
        {
            ThreadHelper.InvokeOnUIThread(async () =>
            {
                var result = await DisplayErrorAlert(title, content, acceptText, cancelText);

                actionOnContinue?.Invoke(result);
            });
        }

		internal static void DisplayError(string title, string content, Func<bool, Task> asyncActionOnResponse, string acceptText = null, string cancelText = null)
		{
			ThreadHelper.InvokeOnUIThread(async () =>
			{
                var result = await DisplayErrorAlert(title, content, acceptText, cancelText);

                await asyncActionOnResponse?.Invoke(result);
			});
		}

		/// <summary>
		/// acceptText falls back to Commun_Message_Ok. The result starts at true, so a one-button
		/// alert always reports true; for example, passing "Retry" and "Quit" returns false when
		/// Quit is tapped.
		/// </summary>
		private static async Task<bool> DisplayErrorAlert(string title, string content, string acceptText = null, string cancelText = null)
		{
			var result = true;
			acceptText = acceptText ?? TextResources.Commun_Message_Ok;
			if (cancelText == null)
			{
				await Application.Current.MainPage.DisplayAlert(title, content, acceptText);
			}
			else
			{
				result = await Application.Current.MainPage.DisplayAlert(title, content, acceptText, cancelText);
			}
            return result;
		}
    }
}
