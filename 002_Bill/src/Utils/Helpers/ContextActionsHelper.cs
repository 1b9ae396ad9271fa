/*
 * Shows a native action sheet over the main page with a shared cancel label. It wraps the user's
 * pick in a response that says whether a real choice was made. The title-less variant only
 * supplies a generic title.
 */
using System.Threading.Tasks;
using Bill.Business.Resources;
using Xamarin.Forms;

namespace Bill.Utils.Helpers
{
    internal static class ContextActionsHelper
    {
        internal static async Task<ContextActionResponse> RequestChoiceWithoutTitle(params string[] actions)
        {
            return await RequestChoice(TextResources.Commun_Choix_TitreGenerique, actions);
        }

        internal static async Task<ContextActionResponse> RequestChoice(string title, params string[] actions)
        {
            var cancelButton = TextResources.Commun_PopUp_Annuler;

            var response = await Application.Current.MainPage.DisplayActionSheet(title, cancelButton, null, actions);

            // Dismissing the sheet yields null. An action whose text equals the cancel label is
            // also treated as no answer, with Choice left null.
            if (response == null || response == cancelButton)
            {
                return new ContextActionResponse(false);
            }

            return new ContextActionResponse(true, response);
        }

        internal class ContextActionResponse
        {
            internal bool Answered { get; }

            public string Choice { get; private set; }

            public ContextActionResponse(bool answered, string choice = null)
            {
                Answered = answered;
                Choice = choice;
            }
        }
    }
}
