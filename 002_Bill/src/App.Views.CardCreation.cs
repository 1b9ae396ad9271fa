/*
 * Pairs the loyalty card creation steps (user information, postal address input, contact, PCE,
 * password, confirmation) with their views. No step gets a tab, card status or link template.
 */
using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Loyalty card creation.
        /// </summary>
        static partial void RegisterCardCreationViews(ViewFactory viewFactory)
        {
            // Each step is registered against a PageModal view type, so the whole creation flow
            // pairs its view models with modal pages.
            viewFactory.Register<ViewModels.CreationFid.UserInformationStepViewModel, Views.CreationFid.UserInformationStepPageModal>();
            viewFactory.Register<ViewModels.CreationFid.GeopostalInputViewModel, Views.CreationFid.GeopostalInputPageModal>();
            viewFactory.Register<ViewModels.CreationFid.ContactStepViewModel, Views.CreationFid.ContactStepPageModal>();
            viewFactory.Register<ViewModels.CreationFid.PCEStepViewModel, Views.CreationFid.PCEStepPageModal>();
            viewFactory.Register<ViewModels.CreationFid.PasswordStepViewModel, Views.CreationFid.PasswordStepPageModal>();
            viewFactory.Register<ViewModels.CreationFid.ConfirmationCreationViewModel, Views.CreationFid.ConfirmationCreationPageModal>();
        }
    }
}
