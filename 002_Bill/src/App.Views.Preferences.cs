/*
 * Registers six preference, opt-in and legal pages, all with Register's defaults. The terms and
 * conditions come as three pairs, each with its own view model type: a page, a modal page and a
 * server page.
 */
using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Preferences, settings, opt-ins, legal documents.
        /// </summary>
        static partial void RegisterPreferencesViews(ViewFactory viewFactory)
        {
            viewFactory.Register<ViewModels.Preferences.PreferencesViewModel, Views.Preferences.PreferencesPage>();
            viewFactory.Register<ViewModels.PCE.OptinValidationViewModel, Views.PCE.OptinValidationView>();
            viewFactory.Register<ViewModels.Compte.InformationsLegalesViewModel, Views.Compte.InformationsLegalesPage>();
            viewFactory.Register<ViewModels.CGU.TermsAndCondtionsViewModel, Views.CGU.TermsAndCondtionsPage>();
            viewFactory.Register<ViewModels.CGU.TermsAndCondtionsModalViewModel, Views.CGU.TermsAndCondtionsPageModal>();
            viewFactory.Register<ViewModels.CGU.TermsAndCondtionsServerViewModel, Views.CGU.TermsAndCondtionsServerPage>();
        }
    }
}
