/*
 * Registers home-screen app shortcuts. A memo shortcut is always included, and a full-screen card
 * shortcut is added when a fidelity card number is known. Each shortcut is a deep link built from
 * a tab's root link. The shortcut list is built first, and registration is then started on the UI
 * thread without being awaited.
 */
using Bill.Data;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.Utils.Helpers
{
    /// <summary>
    /// Helper pour les méthodes liés aux raccourcis Xamarin.Essentials.
    /// </summary>
    public static class ShortcutHelper
    {
        #region events
        /// <summary>
        /// Event name constants whose string values match their identifiers.
        /// </summary>
        public const string CardShortcurEvent = "CardShortcurEvent";
        public const string ScanInfoProductShortcutsEvent = "ScanInfoProductShortcutsEvent";
        public const string ListeMemoShortcutEvent = "ListeMemoShortcutEvent";
        #endregion

        #region Methodes

        /// <summary>
        /// Set les raccouris ds les paramètres de l'app.
        /// </summary>
        public static void SetShortcuts()
        {
            try
            {
                var shortcuts = new List<AppAction>
                {
                    new AppAction("tormeliaheyo://" + Bill.UI.TabControl.Tabs.Memo.RootLink, TextResources.TabBar_General_Memo, TextResources.Raccourci_Memo_Description, "commun_tabbar_memo")
                };

                // A null or blank card number leaves the list holding only the memo shortcut.
                if (!string.IsNullOrWhiteSpace(App.AppContext.FidelityCardNumber))
                {
                    // The icon resource name depends on the platform: Android gets one image name
                    // and every other platform gets another.
                    shortcuts.Add(new AppAction("tormeliaheyo://" + Bill.UI.TabControl.Tabs.Accueil.RootLink + "/macarte", TextResources.Accueil_Carte_PleinEcran, TextResources.Raccourci_Carte_Description, Device.RuntimePlatform == "Android" ? "home_icon_carte" : "plus_illustration_carte"));
                }

                ThreadHelper.InvokeOnUIThread(() =>
                {
                    try
                    {
                        // Exceptions raised while starting SetAsync are swallowed here, so a
                        // failure to register shortcuts never escapes the UI-thread callback.
                        Bill.Core.TaskExtensions.FireAndForget(AppActions.SetAsync(shortcuts));
                    }
                    catch
                    {
                    }
                });
            }
            catch (FeatureNotSupportedException)
            {
                // Feature not supported on device, cannot set Shortcurt App.
            }
        }
        #endregion
    }
}
