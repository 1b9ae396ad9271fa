using System;
using System.Linq;
using Bill.Business.Core;
using Bill.Services;
using Bill.Tests.Harness;
using Bill.ViewModels.AlloTormelia;
using Bill.ViewModels.Compte;
using Bill.ViewModels.Compte.Cagnotte;
using Bill.ViewModels.Compte.CheckSecret;
using Bill.ViewModels.Compte.Login;
using Bill.ViewModels.Compte.PersonalData;
using Bill.ViewModels.CreationFid;
using Xamarin.Forms;
using Xunit;

namespace Bill.Tests.Account
{
    /// <summary>
    /// Jobs 4-14 (loyalty card and account) through the App on the stand-in server: the store chosen,
    /// then the account screens opened as the app opens them (NavigationService) and driven through
    /// their view models. Test cards: 2900000000017/1234, 2900000000024/5678, 2900000000031/2580 (no e-mail).
    /// </summary>
    [Collection(AppCollection.Name)]
    public class AccountTests : IDisposable
    {
        const string Lyon = "Bill Hyper Lyon Confluence";
        const string Card = "2900000000017";
        const string Code = "1234";

        readonly StandInServer _server = StandInServer.Start();

        public void Dispose() => _server.Dispose();

        /// <summary>From the first start to the tabs of the Lyon store, on the stand-in server.</summary>
        static AppSession StartOnTheTabs(StandInServer server)
        {
            var session = AppSession.Start(server);
            session.Tap("Passer");
            session.Tap("Choisir mon magasin");
            Assert.True(session.WaitUntil(() => session.Page?.GetType().Name == "OnBoardingSelectMagasinView"));
            session.Type("Environnement", ConfigurationSettings.MOCK_LOCAL_CONFIG);
            Assert.True(session.WaitUntil(() => session.Screen().Contains(Lyon)));
            session.Type("Ville, Code postal", "69002");
            session.TapAfter(Lyon);
            Assert.True(session.WaitUntil(() => App.AppContext.IsInitialized && App.AppContext.CurrentMagasin != null));
            return session;
        }

        static NavigationService Navigation => DependencyService.Get<NavigationService>();

        static void Run(AppSession session, Action action) => session.OnMain(() => { action(); return 0; });

        /// <summary>Opens the log-in from the pre-login (job 4's path) and fills it.</summary>
        static LoginViewModel OpenLogin(AppSession session, string card, string code)
        {
            Run(session, () => Navigation.PushModal<PreLoginViewModel>());
            Assert.True(session.WaitUntil(() => session.ViewModel<PreLoginViewModel>() != null));
            Run(session, () => session.ViewModel<PreLoginViewModel>().AddFidelityCardCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<LoginViewModel>() != null));
            var login = session.ViewModel<LoginViewModel>();
            Run(session, () =>
            {
                login.FidelityCardNumber = card;
                login.FidelityCardPassword = code;
            });
            return login;
        }

        static void Submit(AppSession session, LoginViewModel login)
        {
            Run(session, () => login.RegisterFidelityCardCommand.Execute(null));
            session.WaitUntil(() => !login.IsLoading && (App.AppContext.FidelityCardNumber != null || session.Alerts.Any() || login.IsEmailInputPCERequired), 15000);
        }

        static AppSession LoggedIn(StandInServer server, string card = Card, string code = Code)
        {
            var session = StartOnTheTabs(server);
            Submit(session, OpenLogin(session, card, code));
            Assert.True(session.WaitUntil(() => App.AppContext.FidelityCardNumber == card && App.AppContext.CurrentAccount != null, 15000));
            return session;
        }

        // Job 4: link the card; a wrong code is refused with the server's message; incomplete fields do nothing.
        [AppTheory]
        [InlineData(Code, true)]
        [InlineData("0000", false)]
        public void LogIn_WithTheCardAndItsCode_LinksTheCard(string code, bool linked)
        {
            using var session = StartOnTheTabs(_server);
            var login = OpenLogin(session, Card, code);
            Assert.True(login.IsValidButtonEnable);

            Submit(session, login);

            Assert.Equal(linked, session.WaitUntil(() => App.AppContext.FidelityCardNumber == Card, linked ? 15000 : 500));
            Assert.Equal(!linked, session.Alerts.Any(alert => alert.Contains("Code secret incorrect")));
        }

        [AppTheory]
        [InlineData("290000000001", Code)]
        [InlineData(Card, "123")]
        [InlineData(null, null)]
        public void LogIn_WithIncompleteFields_IsNotSent(string card, string code)
        {
            using var session = StartOnTheTabs(_server);
            var login = OpenLogin(session, card, code);

            Assert.False(login.IsValidButtonEnable);
            Submit(session, login);
            Assert.Null(App.AppContext.FidelityCardNumber);
        }

        // Job 4: a card without e-mail (CR 50) shows the e-mail field; the card is linked once it is given.
        [AppFact]
        public void LogIn_CardWithoutEmail_AsksForIt()
        {
            using var session = StartOnTheTabs(_server);
            var login = OpenLogin(session, "2900000000031", "2580");
            Submit(session, login);
            Assert.True(login.IsEmailInputPCERequired);
            Assert.Null(App.AppContext.FidelityCardNumber);

            Run(session, () => login.Email = "claire.martin@example.org");
            Submit(session, login);

            Assert.True(session.WaitUntil(() => App.AppContext.FidelityCardNumber == "2900000000031", 15000));
        }

        // Jobs 5 and 48: the server has lost the link (CR 60): the app logs out and asks for the code again.
        [AppFact]
        public void Desync_LogsOut_AndAsksForTheCodeAgain()
        {
            using var session = LoggedIn(_server);
            _server.Force(60, "MonCompte/SoldesCarte");

            Run(session, () => Navigation.Push(new CagnotteViewModel()));

            Assert.True(session.WaitUntil(() => session.ViewModel<RefreshFidelityCardViewModel>() != null, 15000));
            Assert.Null(App.AppContext.CurrentAccount);
        }

        // Job 48: a replaced (CR 61) or deactivated (CR 63) card: the app says so and logs out.
        [AppTheory]
        [InlineData(61)]
        [InlineData(63)]
        public void ReplacedOrDeactivatedCard_LogsOut(int cr)
        {
            using var session = LoggedIn(_server);
            _server.Force(cr, "MonCompte/SoldesCarte");

            Run(session, () => Navigation.Push(new CagnotteViewModel()));
            Assert.True(session.WaitUntil(() => session.Alerts.Any(), 15000));
            session.Tap("OK");

            Assert.True(session.WaitUntil(() => App.AppContext.FidelityCardNumber == null, 15000));
        }

        // Job 7: the card's number is shown once the secret code is checked by the server.
        [AppTheory]
        [InlineData(Code, true)]
        [InlineData("9999", false)]
        public void CheckSecret_RevealsTheNumber_OnlyWithTheCode(string code, bool shown)
        {
            using var session = LoggedIn(_server);
            var revealed = false;
            var check = new CheckSecretFidelityCardViewModel(() => revealed = true);
            Run(session, () => Navigation.PushModal(check));
            Assert.True(session.WaitUntil(() => session.ViewModel<CheckSecretFidelityCardViewModel>() == check));

            Run(session, () =>
            {
                check.FidelityCardPassword = code;
                check.CheckSecretCodeFidCardCommand.Execute(null);
            });

            Assert.Equal(shown, session.WaitUntil(() => revealed, shown ? 15000 : 1000));
            Assert.Equal(!shown, session.Alerts.Any());
        }

        // Job 8: the savings pot comes from MonCompte/SoldesCarte.
        [AppFact]
        public void SavingsPot_ShowsTheBalance()
        {
            using var session = LoggedIn(_server);
            var pot = new CagnotteViewModel();
            Run(session, () => Navigation.Push(pot));

            Assert.True(session.WaitUntil(() => !string.IsNullOrEmpty(pot.TotalGenerosite), 15000));
        }

        // Job 9: the personal data come from MonCompte/MesInformations.
        [AppFact]
        public void PersonalData_ShowsTheAccountsData()
        {
            using var session = LoggedIn(_server);
            var data = new ModifyPersonalDataViewModel();
            Run(session, () => Navigation.Push(data));

            Assert.True(session.WaitUntil(() => data.AccountPersonnalDataItems?.Any(item => item.ReadingModeValue == "Lyon" || item.ReadingModeValue?.Contains("@") == true) == true, 15000));
        }

        // Job 11: the legal documents' list.
        [AppFact]
        public void LegalDocuments_AreListed()
        {
            using var session = StartOnTheTabs(_server);
            var documents = new InformationsLegalesViewModel();
            Run(session, () => Navigation.Push(documents));

            Assert.True(session.WaitUntil(() => documents.InfomationsLegalDocumentList?.Any() == true, 15000));
        }

        // Job 14: the support page's address comes from ParametreMobile/Recuperer.
        [AppFact]
        public void SupportPage_LoadsTheConfiguredAddress()
        {
            using var session = StartOnTheTabs(_server);
            var support = new AlloTormeliaDataViewModel();
            Run(session, () => Navigation.Push(support));

            Assert.True(session.WaitUntil(() => !string.IsNullOrEmpty(support.Url), 15000));
        }

        // Job 6: the creation starts with the identity step of a modal flow.
        [AppFact]
        public void CreateCard_StartsWithTheIdentityStep()
        {
            using var session = StartOnTheTabs(_server);
            Run(session, () => Navigation.PushModal<PreLoginViewModel>());
            Assert.True(session.WaitUntil(() => session.ViewModel<PreLoginViewModel>() != null));

            Run(session, () => session.ViewModel<PreLoginViewModel>().CreateCardCommand.Execute(null));

            Assert.True(session.WaitUntil(() => session.ViewModel<UserInformationStepViewModel>() != null));
        }
    }
}
