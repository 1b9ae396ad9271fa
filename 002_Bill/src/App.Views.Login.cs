/*
 * Registers the six login-area view model and page pairs with the view factory. None of them
 * passes a tab, card status or link, so all use Register's defaults, unlike tab roots such as the
 * home and card views registered in the sibling App files.
 */
using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Log in, loyalty card link, forgotten code, session re-login.
        /// </summary>
        static partial void RegisterLoginViews(ViewFactory viewFactory)
        {
            viewFactory.Register<ViewModels.Compte.Login.PreLoginViewModel, Views.Compte.Login.PreLoginPage>();
            viewFactory.Register<ViewModels.Compte.Login.LoginViewModel, Views.Compte.Login.LoginPage>();
            viewFactory.Register<ViewModels.Compte.Login.PrimeTelechargementViewModel, Views.Compte.Login.PrimeTelechargementPopupPage>();
            viewFactory.Register<ViewModels.Compte.Login.RefreshFidelityCardViewModel, Views.Compte.Login.RefreshFidelityCardPage>();
            viewFactory.Register<ViewModels.Compte.ResetPassword.ResetPasswordFidelityCardViewModel, Views.Compte.ResetPassword.ResetPasswordFidelityCardPage>();
            viewFactory.Register<ViewModels.Compte.Incitation.IncitationFidInputViewModel, Views.Compte.Incitation.IncitationFidInputPopupPage>();
        }
    }
}
