/*
 * Publishes the app's home-screen quick actions through Xamarin.Essentials AppActions. Each action
 * is a URI in the app's own scheme under the home tab's root link. The memo action is always
 * present, and the card action is added only when the context holds a fidelity card number.
 */
using System.Collections.Generic;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;
using Xamarin.Essentials;

namespace Bill.Business.Utils.Helpers
{
    public static class ShortcutHelper
    {
        public const string CardShortcurEvent = "CardShortcurEvent";
        public const string ScanInfoProductShortcutsEvent = "ScanInfoProductShortcutsEvent";
        public const string ListeMemoShortcutEvent = "ListeMemoShortcutEvent";

        public static void SetShortcuts()
        {
            try
            {
                var shortcuts = new List<AppAction>
                {
                    new AppAction($"tormeliaheyo://{UI.TabControl.Tabs.Accueil.RootLink}/memo",
                                    TextResources.TabBar_General_Memo,
                                    TextResources.Raccourci_Memo_Description,
                                    "commun_tabbar_memo")
                };

                // A null, empty or whitespace card number leaves only the memo action, so
                // SetShortcuts must run again for the card action to appear once a number is
                // stored.
                if (!string.IsNullOrWhiteSpace(AppContext.Context.FidelityCardNumber))
                {
                    // Android uses a different icon resource for the card action than the other
                    // platforms.
                    shortcuts.Add(new AppAction($"tormeliaheyo://{UI.TabControl.Tabs.Accueil.RootLink}/macarte", TextResources.Accueil_Carte_PleinEcran,
                        TextResources.Raccourci_Carte_Description, Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android ? "home_icon_carte" : "plus_illustration_carte"));
                }

                // The list is built on the calling thread and registered on the UI thread without
                // waiting, so SetShortcuts returns before the actions are set. Exceptions thrown
                // when SetAsync starts are discarded by the empty catch.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    try
                    {
                        AppActions.SetAsync(shortcuts).FireAndForget();
                    }
                    catch { }
                });
            }
            catch (FeatureNotSupportedException) { }
        }
    }
}
