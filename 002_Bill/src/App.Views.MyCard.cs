/*
 * Registers the card area's eight view model and view pairs. The first two get a tab, a card
 * status and a link; the other six use Register's defaults.
 */
using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// My card, savings pot, personal data.
        /// </summary>
        static partial void RegisterMyCardViews(ViewFactory viewFactory)
        {
            // Root of the MaCarte tab, registered for CardStatus.All under that tab's own
            // RootLink.
            viewFactory.Register<ViewModels.MaCarte.FidelityCardViewModel, Views.MaCarte.FidelityCardPage>(Tabs.MaCarte, ViewFactory.CardStatus.All, Tabs.MaCarte.RootLink);
            // The fullscreen card is filed under the Accueil tab, not MaCarte, and with
            // CardStatus.WithCard rather than All. Its link is Accueil's RootLink with "/macarte"
            // appended.
            viewFactory.Register<ViewModels.MaCarte.Fullscreen.FullscreenFidelityCardViewModel, Views.MaCarte.Fullscreen.FullscreenFidelityCardView>(Tabs.Accueil, ViewFactory.CardStatus.WithCard, Tabs.Accueil.RootLink + "/macarte");
            viewFactory.Register<ViewModels.Compte.CheckSecret.CheckSecretFidelityCardViewModel, Views.Compte.CheckSecret.CheckSecretFidelityCardPage>();
            viewFactory.Register<ViewModels.Compte.Cagnotte.CagnotteViewModel, Views.Compte.Cagnotte.CagnottePage>();
            viewFactory.Register<ViewModels.Compte.Cagnotte.DecagnottageHistoryViewModel, Views.Compte.Cagnotte.DecagnottageHistoryPage>();
            viewFactory.Register<ViewModels.Divers.TutoHtmlLabelModalViewModel, Views.Divers.TutoHtmlLabelPageModal>();
            viewFactory.Register<ViewModels.Compte.PersonalData.ModifyPersonalDataViewModel, Views.Compte.PersonalData.ModifyPersonalDataPage>();
            viewFactory.Register<ViewModels.Compte.PersonalData.VerifyPasswordModifyPersonalDataViewModel, Views.Compte.PersonalData.VerifyPasswordModifyPersonalDataPopupPage>();
        }
    }
}
