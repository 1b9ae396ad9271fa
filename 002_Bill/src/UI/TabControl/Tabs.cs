/*
 * Declares each tab once as a static TabInfo. Navigation and the tab bar compare tabs by
 * reference, and RootLink names each tab's first screen. Titles are lambdas, so Memo's text is
 * read from TextResources each time it is shown.
 */
using Bill.Business.Resources;

namespace Bill.UI.TabControl
{
    /// <summary>
    /// The app's tabs. Each is one instance, compared by reference; None stands for "no tab".
    /// </summary>
    public static class Tabs
    {
        /// <summary>
        /// Its empty root link and its null title and icon keep it apart from every real tab.
        /// </summary>
        public static readonly TabInfo None = new TabInfo(string.Empty);

        public static readonly TabInfo Accueil = new TabInfo("acceuil", () => "Accueil", "commun_tabbar_accueil");
        public static readonly TabInfo MaCarte = new TabInfo("macarte", () => "Ma carte", "commun_tabbar_macarte");
        public static readonly TabInfo Avantages = new TabInfo("avantages", () => "Avantages", "commun_tabbar_avantages");
        public static readonly TabInfo Memo = new TabInfo("memo", () => TextResources.TabBar_General_Memo, "commun_tabbar_memo");
        public static readonly TabInfo Magasin = new TabInfo("magasin", () => "Magasin", "commun_tabbar_magasin");
        /// <summary>
        /// These three have no title or icon, and they are not among the bar's BarTabs.
        /// </summary>
        public static readonly TabInfo Catalogues = new TabInfo("prospectus");
        public static readonly TabInfo Compte = new TabInfo("compte");
        public static readonly TabInfo MesBons = new TabInfo("bons");
    }
}
