/*
 * Registers the account area's single screen, the account hub, as a link target in the Compte tab.
 */
using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Account hub (the account tab's root).
        /// </summary>
        static partial void RegisterAccountViews(ViewFactory viewFactory)
        {
            // CardStatus.All is passed here, while link targets such as the tombola list pass
            // CardStatus.WithCard.
            viewFactory.Register<ViewModels.Compte.MonCompteViewModel, Views.Compte.MonComptePage>(Tabs.Compte, ViewFactory.CardStatus.All, ViewModels.Compte.MonCompteViewModel.RootLink);
        }
    }
}
