using System;
using System.Linq;
using System.Text.RegularExpressions;
using Bill.Business.Core;
using Bill.Business.Models.Compte.FidelityCardCreation;
using Bill.Business.Resources;
using Bill.Services;
using Bill.Tests.Harness;
using Bill.ViewModels.AlloTormelia;
using Bill.ViewModels.Compte;
using Bill.ViewModels.Compte.Cagnotte;
using Bill.ViewModels.Compte.CheckSecret;
using Bill.ViewModels.Compte.Login;
using Bill.ViewModels.Compte.PersonalData;
using Bill.ViewModels.CreationFid;
using Bill.ViewModels.NavigationTutorial;
using Bill.ViewModels.Preferences;
using Xamarin.Forms;
using Xunit;

// The app tests share the process's DependencyService and AppContext (its desync semaphore) with the
// BillSettings collection's HttpService tests, which register their own services and force CR 60; run
// the collections one after another so neither sees the other's state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bill.Tests.Account
{
    /// <summary>
    /// The loyalty card and account through the App on the stand-in server: the store chosen,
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
            session.ChooseStore();
            return session;
        }

        static NavigationService Navigation => DependencyService.Get<NavigationService>();

        /// <summary>The view model of type T among the open modals (the home may put its own popup or tour in front).</summary>
        static T Modal<T>(AppSession session) where T : class => session.OnMain(() => Application.Current.MainPage.Navigation.ModalStack
            .Select(page => page is NavigationPage navigationPage ? navigationPage.CurrentPage : page)
            .Select(page => page.BindingContext).OfType<T>().LastOrDefault());

        static void Run(AppSession session, Action action) => session.OnMain(() => { action(); return 0; });

        /// <summary>Opens the log-in from the pre-login and fills it.</summary>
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

        // Link the card; a wrong code is refused with the server's message; incomplete fields do nothing.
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

        // A card without e-mail (CR 50) shows the e-mail field; the card is linked once it is given.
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

        // The server has lost the link (CR 60): the app logs out and asks for the code again, which links the card again.
        [AppFact]
        public void Desync_LogsOut_AndAsksForTheCodeAgain()
        {
            // The HttpService tests may leave a desync pending (the semaphore taken): the app then waits on it.
            if (Bill.AppContext.DesyncSemaphore.CurrentCount == 0)
                Bill.AppContext.DesyncSemaphore.Release();
            using var session = LoggedIn(_server);
            _server.Force(60, "MonCompte/SoldesCarte");

            Run(session, () => Navigation.Push(new CagnotteViewModel()));

            Assert.True(session.WaitUntil(() => Modal<RefreshFidelityCardViewModel>(session) != null, 15000));
            Assert.Null(App.AppContext.CurrentAccount);

            // The card's code given again links the same card.
            var refresh = Modal<RefreshFidelityCardViewModel>(session);
            Run(session, () => { refresh.FidelityCardPassword = Code; refresh.RegisterFidelityCardCommand.Execute(null); });
            Assert.True(session.WaitUntil(() => App.AppContext.FidelityCardNumber == Card && Modal<RefreshFidelityCardViewModel>(session) == null, 15000));
        }

        // A replaced (CR 61) or deactivated (CR 63) card: the app says so and logs out.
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

        // After a log-in, a maintenance answer (CR 100) shows its banner on the page on screen.
        [AppFact]
        public void LoggedIn_MaintenanceAnswer_ShowsItsBanner()
        {
            using var session = LoggedIn(_server);
            PastTheTour(session);
            _server.Force(100, "Stats/Envoyer");

            DependencyService.Get<Bill.Business.Services.Http.HttpService>().Post<Bill.Business.Services.Http.GenericResponse>(Bill.Business.Models.Services.ServiceDescriptor.ADD_STATS).GetAwaiter().GetResult();
            Assert.True(session.WaitUntil(() => session.Screen().Contains(TextResources.Commun_ErreurServerIndisponible_Message)), session.Screen());
        }

        // The card's number is shown once the secret code is checked by the server.
        [AppTheory]
        [InlineData(Code, true)]
        [InlineData("9999", false)]
        public void CheckSecret_RevealsTheNumber_OnlyWithTheCode(string code, bool shown)
        {
            using var session = LoggedIn(_server);
            // The card tab's link, shown while the number is hidden, reads as the check it opens (the check's title).
            if (session.WaitUntil(() => session.ViewModel<Bill.ViewModels.Notifications.AskNotificationViewModel>() != null, 5000))
                session.Tap(TextResources.Notification_PopUp_Refuser);
            Run(session, () => Navigation.SelectTab(Bill.UI.TabControl.Tabs.MaCarte));
            Assert.True(session.WaitUntil(() => session.Screen().Contains("tap: " + TextResources.MasquerNumCarteFid_Modal_Titre)), session.Screen());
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

        // The savings pot comes from MonCompte/SoldesCarte.
        [AppFact]
        public void SavingsPot_ShowsTheBalance()
        {
            using var session = LoggedIn(_server);
            var pot = new CagnotteViewModel();
            Run(session, () => Navigation.Push(pot));

            Assert.True(session.WaitUntil(() => !string.IsNullOrEmpty(pot.TotalGenerosite), 15000));
        }

        // The personal data come from MonCompte/MesInformations.
        [AppFact]
        public void PersonalData_ShowsTheAccountsData()
        {
            using var session = LoggedIn(_server);
            var data = new ModifyPersonalDataViewModel();
            Run(session, () => Navigation.Push(data));

            Assert.True(session.WaitUntil(() => data.AccountPersonnalDataItems?.Any(item => item.ReadingModeValue == "Lyon" || item.ReadingModeValue?.Contains("@") == true) == true, 15000));
            // The birth date (1986-04-17 on the server) reads as on a French phone.
            Assert.Equal("17/04/1986", data.AccountPersonnalDataItems.Single(item => item.Title == TextResources.Compte_ModificationInfosPersonnelles_DateNaissance).ReadingModeValue);
        }

        // An account without a gender code still lists its data, and cancelling an edit of
        // that field gives it back empty.
        [AppFact]
        public void PersonalData_WithoutGenderCode_ListsAndCancelsBackToEmpty()
        {
            using var session = AppSession.Start(_server);
            var generate = typeof(ModifyPersonalDataViewModel).GetMethod("GenerateAccountPersonnalDataItemViewModels", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var gender = session.OnMain(() => ((System.Collections.Generic.List<AccountPersonnalDataItemViewModel>)generate.Invoke(new ModifyPersonalDataViewModel(),
                    new object[] { new Bill.Business.Models.Compte.PersonalData.AccountPersonalDataResponse { CountryCode = "FR" } }))
                .Single(item => item.Title == TextResources.Compte_ModificationInfosPersonnelles_Civilite));
            Assert.Null(gender.ReadingModeValue);

            session.OnMain(() =>
            {
                gender.SelectorCode = "3";
                gender.ReadingModeValue = ModifyPersonalDataViewModel.Genders["3"];
                gender.RollbackValue();
                return 0;
            });
            Assert.Null(gender.SelectorCode);
            Assert.Null(gender.ReadingModeValue);
        }

        // The legal documents' list, and a document read from the server.
        [AppFact]
        public void LegalDocuments_AreListed()
        {
            using var session = StartOnTheTabs(_server);
            var documents = new InformationsLegalesViewModel();
            Run(session, () => Navigation.Push(documents));

            Assert.True(session.WaitUntil(() => documents.InfomationsLegalDocumentList?.Any() == true, 15000));

            var first = documents.InfomationsLegalDocumentList.First();
            Run(session, () => first.GoToDocumentCommand.Execute(first));
            Assert.True(session.WaitUntil(() => session.ViewModel<Bill.ViewModels.CGU.TermsAndCondtionsServerViewModel>()?.HtmlContent?.Html?.Length > 0, 15000));
        }

        // The support page's address comes from ParametreMobile/Recuperer.
        [AppFact]
        public void SupportPage_LoadsTheConfiguredAddress()
        {
            using var session = StartOnTheTabs(_server);
            var support = new AlloTormeliaDataViewModel();
            Run(session, () => Navigation.Push(support));

            Assert.True(session.WaitUntil(() => !string.IsNullOrEmpty(support.Url), 15000));
        }

        /// <summary>Answers the first start's notification question (later) and taps through the guided tour that follows, to the home.</summary>
        static void PastTheTour(AppSession session)
        {
            Assert.True(session.WaitUntil(() => session.Screen().Contains("Plus tard"), 15000));
            session.Tap("Plus tard");
            Assert.True(session.WaitUntil(() => Modal<NavigationTutorialViewModel>(session)?.CurrentStep != null, 15000));
            for (var step = 0; step < 5 && Modal<NavigationTutorialViewModel>(session) != null; step++)
                session.Tap("tap: BoxView");
            Assert.True(session.WaitUntil(() => Modal<NavigationTutorialViewModel>(session) == null));
        }

        /// <summary>Types value into the first entry drawn after the first line that holds label (a form field under its title).</summary>
        static void TypeAfter(AppSession session, string label, string value)
        {
            var lines = session.Screen().Split('\n');
            var start = Array.FindIndex(lines, line => line.Contains(label));
            var entry = lines.Skip(start + 1).Select(line => Regex.Match(line, @"^\s*\[(\d+)\] entry")).FirstOrDefault(match => match.Success);
            Assert.True(start >= 0 && entry != null, "no entry under " + label + ":\n" + string.Join("\n", lines));
            session.Do("type " + entry.Groups[1].Value + " " + value);
        }

        /// <summary>From the home's "Ajouter ma carte" through the identity step (address from the address search) to the contact step.</summary>
        static void IdentityStep(AppSession session, string firstName, string lastName, string birthDate)
        {
            session.Tap("Ajouter ma carte");
            session.Tap("Créer ma carte");
            Assert.True(session.WaitUntil(() => session.ViewModel<UserInformationStepViewModel>() != null));
            session.Tap("Mme");
            TypeAfter(session, "Prénom", firstName);
            TypeAfter(session, "Nom*", lastName);
            session.Type("date:", birthDate);
            session.Tap("Votre adresse nous permet");
            Assert.True(session.WaitUntil(() => session.ViewModel<GeopostalInputViewModel>() != null));
            session.Type("Saisissez une adresse", "12 quai des tann");
            Assert.True(session.WaitUntil(() => session.Screen().Contains("12 Quai des Tanneurs 69002 Lyon")));
            session.Tap("12 Quai des Tanneurs 69002 Lyon");
            Assert.True(session.WaitUntil(() => session.ViewModel<UserInformationStepViewModel>()?.City == "Lyon"));
            session.Tap("Suivant");
        }

        // A new card, created through its steps (identity with the address search, contact, consents,
        // secret code), is then linked with its number and code.
        [AppFact]
        public void CreateCard_ThroughItsSteps_ThenLogsInWithIt()
        {
            using var session = StartOnTheTabs(_server);
            PastTheTour(session);
            IdentityStep(session, "Claire", "Durand", "1990-05-12");
            Assert.True(session.WaitUntil(() => session.ViewModel<ContactStepViewModel>() != null, 15000));
            TypeAfter(session, "E-mail", "claire.durand@example.org");
            TypeAfter(session, "Téléphone mobile", "0612345678");
            session.Tap("checkbox");
            session.Tap("Suivant");
            Assert.True(session.WaitUntil(() => session.ViewModel<PCEStepViewModel>() != null, 15000));
            session.TapAfter("Par e-mail");
            session.TapAfter("Par SMS");
            session.TapAfter("Offres personnalisées");
            // A consent the data clears again shows an empty choice, given again.
            var consents = session.ViewModel<PCEStepViewModel>();
            Run(session, () => consents.IsOptinMailActive = null);
            session.TapAfter("Par e-mail");
            session.Tap("Suivant");
            Assert.True(session.WaitUntil(() => session.ViewModel<PasswordStepViewModel>() != null));
            TypeAfter(session, "Code secret", "2468");
            TypeAfter(session, "Confirmer le code secret", "2468");
            session.Tap("Créer ma carte");
            Assert.True(session.WaitUntil(() => session.ViewModel<ConfirmationCreationViewModel>() != null, 15000));
            var card = session.ViewModel<ConfirmationCreationViewModel>().FidelityCardNumber;
            Assert.Equal(13, card?.Length);

            session.Tap("Me connecter");
            Assert.True(session.WaitUntil(() => session.ViewModel<LoginViewModel>()?.FidelityCardNumber == card));
            TypeAfter(session, "Code secret", "1357");
            session.Tap("Valider");
            Assert.True(session.WaitUntil(() => session.Alerts.Any(alert => alert.Contains("Code secret incorrect")), 15000));
            session.Tap("OK");
            TypeAfter(session, "Code secret", "2468");
            session.Tap("Valider");

            Assert.True(session.WaitUntil(() => App.AppContext.FidelityCardNumber == card && App.AppContext.CurrentAccount != null, 15000));
            // The pre-login and the creation steps are closed: the user is back on the tabs.
            Assert.True(session.WaitUntil(() => Application.Current.MainPage.Navigation.ModalStack.Count == 0));
        }

        // A person who already has a card (same name and birth date) is stopped at the identity step.
        [AppFact]
        public void CreateCard_ExistingClient_IsStoppedAtTheIdentityStep()
        {
            using var session = StartOnTheTabs(_server);
            PastTheTour(session);
            IdentityStep(session, "Camille", "Martin", "1986-04-17");

            Assert.True(session.WaitUntil(() => session.Alerts.Any(), 15000));
            Assert.Contains(TextResources.MonCompte_Doublon_Fid, session.Alerts.Single());
            Assert.Null(session.ViewModel<ContactStepViewModel>());
        }

        static CreationCardPayload NewPerson() => new CreationCardPayload
        {
            CiviliteCode = "1", FirstName = "Claire", LastName = "Durand", BirthDate = new DateTime(1990, 5, 12),
            AddressNumber = "12", AddressStreet = "Quai des Tanneurs", CodePostal = "69002", City = "Lyon", CountryCode = "FR"
        };

        // The contact step has the server check the e-mail; one that cannot receive mail (CR 50) keeps the step.
        [AppTheory]
        [InlineData("claire.durand@example.org", true)]
        [InlineData("claire.durand@example.invalid", false)]
        public void CreateCard_ContactStep_GoesOnOnlyWithAnEmailTheServerAccepts(string email, bool accepted)
        {
            using var session = StartOnTheTabs(_server);
            var contact = new ContactStepViewModel(NewPerson());
            Run(session, () => Navigation.PushModal(contact, createNavigationPage: true));
            Assert.True(session.WaitUntil(() => session.ViewModel<ContactStepViewModel>() == contact));

            Run(session, () =>
            {
                contact.Email = email;
                contact.PhoneNumber = "0612345678";
                contact.IsCGUCheck = true;
                contact.ValidateContactInfoCommand.Execute(null);
            });

            Assert.Equal(accepted, session.WaitUntil(() => session.ViewModel<PCEStepViewModel>() != null, accepted ? 15000 : 1500));
            Assert.Equal(!accepted, contact.IsEmailNotExist);
        }

        // A secret code the server finds too easy (a run, the year of birth) creates no card.
        [AppTheory]
        [InlineData("1234")]
        [InlineData("1990")]
        public void CreateCard_EasyCode_CreatesNoCard(string code)
        {
            using var session = StartOnTheTabs(_server);
            var password = new PasswordStepViewModel(NewPerson());
            Run(session, () => Navigation.PushModal(password, createNavigationPage: true));
            Assert.True(session.WaitUntil(() => session.ViewModel<PasswordStepViewModel>() == password));

            Run(session, () =>
            {
                password.FirstPasswordInput = code;
                password.ConfirmPasswordInput = code;
                password.ValidateCreationCommand.Execute(null);
            });

            Assert.True(session.WaitUntil(() => session.Alerts.Any(alert => alert.Contains(TextResources.CreationFid_Confirmation_Securite)), 15000));
            Assert.Null(session.ViewModel<ConfirmationCreationViewModel>());
        }

        // The forgotten code, once confirmed, opens the reset page.
        [AppFact]
        public void ForgottenCode_OpensTheResetPage()
        {
            using var session = StartOnTheTabs(_server);
            var login = OpenLogin(session, Card, null);
            Run(session, () => login.ForgetCardCommand.Execute(null));
            session.Tap("Recevoir un code");

            Assert.True(session.WaitUntil(() => Modal<Bill.ViewModels.Compte.ResetPassword.ResetPasswordFidelityCardViewModel>(session) != null));
        }

        // A new mobile number is sent once the secret code is given; a wrong code changes nothing.
        [AppTheory]
        [InlineData(Code, "0611223344")]
        [InlineData("0000", "0699001122")]
        public void PersonalData_NewPhone_IsSavedWithTheCode(string code, string phoneAfter)
        {
            using var session = LoggedIn(_server);
            var data = new ModifyPersonalDataViewModel();
            Run(session, () => Navigation.Push(data));
            Assert.True(session.WaitUntil(() => data.AccountPersonnalDataItems?.Any() == true, 15000));
            AccountPersonnalDataItemViewModel Phone() => data.AccountPersonnalDataItems.Single(item => item.Title == TextResources.Compte_ModificationInfosPersonnelles_TelMobile);

            Run(session, () =>
            {
                data.ModifyCommand.Execute(null);
                Phone().ReadingModeValue = "0611223344";
                data.ValidateModificationCommand.Execute(null);
            });
            Assert.True(session.WaitUntil(() => session.ViewModel<VerifyPasswordModifyPersonalDataViewModel>() != null));
            var check = session.ViewModel<VerifyPasswordModifyPersonalDataViewModel>();
            Run(session, () =>
            {
                check.FidelityCardPassword = code;
                check.ValidationCommand.Execute(null);
            });

            Assert.True(session.WaitUntil(() => !data.IsLoading, 15000));
            Assert.Equal(code != Code, session.Alerts.Any());

            var reopened = new ModifyPersonalDataViewModel();
            Run(session, () => Navigation.Push(reopened));
            Assert.True(session.WaitUntil(() => !reopened.IsLoading && reopened.AccountPersonnalDataItems?.Single(item => item.Title == TextResources.Compte_ModificationInfosPersonnelles_TelMobile).ReadingModeValue == phoneAfter, 15000));
            // The address line (number and street shown as one) is sent back as it was and reads the same.
            Assert.Equal("5 rue des Acacias", reopened.AccountPersonnalDataItems.Single(item => item.Title == TextResources.Compte_ModificationInfosPersonnelles_Adresse).ReadingModeValue);
        }

        // An opt-in changed on the preferences is saved when leaving them and read back.
        [AppFact]
        public void Preferences_OptIn_IsSavedOnLeaving()
        {
            using var session = LoggedIn(_server);
            PastTheTour(session);
            var preferences = new PreferencesViewModel();
            Run(session, () => Navigation.Push(preferences));
            Assert.True(session.WaitUntil(() => preferences.ConsentementViewModel.IsOptinSmsEnabled, 15000));
            Assert.False(preferences.ConsentementViewModel.IsOptinSmsToggled);

            Run(session, () => preferences.ConsentementViewModel.IsOptinSmsToggled = true);
            // Left by the navbar's back arrow.
            session.Tap("BackButtonModal");
            Assert.True(session.WaitUntil(() => App.AppContext.CurrentAccount.Optins.IsOptinSms));

            var again = new PreferencesViewModel();
            Run(session, () => Navigation.Push(again));
            Assert.True(session.WaitUntil(() => again.ConsentementViewModel.IsOptinSmsEnabled && again.ConsentementViewModel.IsOptinSmsToggled, 15000));
        }

        // The hub shows appointments and after-sales as the account's features say.
        [AppTheory]
        [InlineData(Card, Code, true, true)]
        [InlineData("2900000000024", "5678", false, true)]
        public void AccountHub_ShowsTheAccountsFeatures(string card, string code, bool appointments, bool afterSales)
        {
            using var session = LoggedIn(_server, card, code);
            var hub = new MonCompteViewModel();
            Run(session, () => Navigation.Push(hub));

            Assert.True(session.WaitUntil(() => !hub.IsRendezVousLoading && hub.IsRendezVousVisible == appointments, 15000));
            Assert.Equal(afterSales, hub.IsSAVVisible);
        }

        // Log out after the confirmation; the card can be linked again.
        [AppFact]
        public void AccountHub_LogOut_AfterConfirmation()
        {
            using var session = LoggedIn(_server);
            var hub = new MonCompteViewModel();
            Run(session, () => Navigation.Push(hub));
            Run(session, () => hub.LogoutFidelityCardCommand.Execute(null));
            session.Tap("Me déconnecter");

            Assert.True(session.WaitUntil(() => App.AppContext.FidelityCardNumber == null && App.AppContext.CurrentAccount == null, 15000));
            // The user is sent to the home tab.
            Assert.True(session.WaitUntil(() => Navigation.GetCurrentTabControl().CurrentTabInfo == Bill.UI.TabControl.Tabs.Accueil));
        }

        // Deleting the card takes two confirmations; the card is then gone from the server.
        [AppFact]
        public void AccountHub_DeleteCard_AfterTwoConfirmations()
        {
            using var session = LoggedIn(_server);
            var hub = new MonCompteViewModel();
            Run(session, () => Navigation.Push(hub));
            Run(session, () => hub.DeleteAccountCommand.Execute(null));
            session.Tap("Supprimer");
            session.Tap("Supprimer");
            Assert.True(session.WaitUntil(() => App.AppContext.FidelityCardNumber == null, 15000));

            var login = OpenLogin(session, Card, Code);
            Submit(session, login);
            Assert.True(session.WaitUntil(() => session.Alerts.Any(), 15000));
            Assert.Null(App.AppContext.FidelityCardNumber);
        }

        // On the first start the guided tour moves on by itself when a step's time runs out, a tap on
        // its veil skips to the next step, and after the fifth it closes on the home.
        [AppFact]
        public void GuidedTour_FirstStart_GoesThroughItsSteps()
        {
            using var session = StartOnTheTabs(_server);
            Assert.True(session.WaitUntil(() => session.Screen().Contains("Plus tard"), 15000));
            session.Tap("Plus tard");
            Assert.True(session.WaitUntil(() => Modal<NavigationTutorialViewModel>(session)?.CurrentStep?.StepIndex == 0, 15000));
            var tour = Modal<NavigationTutorialViewModel>(session);
            Assert.Contains(tour.CurrentStep.Title, session.Screen());

            Assert.True(session.WaitUntil(() => tour.CurrentStep.StepIndex == 1, 8000));
            for (var step = 1; step < 5; step++)
            {
                Assert.Equal(step, tour.CurrentStep.StepIndex);
                Assert.Contains(tour.CurrentStep.Title, session.Screen());
                session.Tap("tap: BoxView");
            }

            Assert.True(session.WaitUntil(() => Modal<NavigationTutorialViewModel>(session) == null));
            Assert.Contains("Ajouter ma carte", session.Screen());
        }

        // The hub opens the detailed tour (five steps, the last with its exit, where it stays), whose exit closes it.
        [AppFact]
        public void GuidedTour_FromTheHub_OpensDetailed_AndItsExitClosesIt()
        {
            using var session = StartOnTheTabs(_server);
            PastTheTour(session);
            var hub = new MonCompteViewModel();
            Run(session, () => Navigation.Push(hub));
            session.Tap("Visite guidée");
            Assert.True(session.WaitUntil(() => Modal<NavigationTutorialViewModel>(session)?.CurrentStep != null));
            var tour = Modal<NavigationTutorialViewModel>(session);
            Assert.True(tour.IsDetailedMode);
            Assert.Equal(5, tour.StepCount);

            for (var step = 0; step < 4; step++)
                session.Tap("tap: BoxView");
            Assert.True(session.WaitUntil(() => tour.CurrentStep.StepIndex == 4 && tour.CurrentStep.IsExitButtonDisplayed));
            session.Tap("tap: BoxView");
            Assert.Same(tour, Modal<NavigationTutorialViewModel>(session));

            session.Tap(TextResources.NavigationTutorial_Step5_BoutonSortie);
            Assert.True(session.WaitUntil(() => Modal<NavigationTutorialViewModel>(session) == null));
        }

        // The card's number scanned (shown to the scanner's camera) fills the log-in, which then links it.
        [AppFact]
        public void LogIn_ScannedCard_FillsTheNumber_ThenLinksIt()
        {
            using var session = StartOnTheTabs(_server);
            DeclineNotifications(session);
            var login = OpenLogin(session, null, null);
            session.Tap("Scanner ma carte");
            Assert.True(session.WaitUntil(() => session.Screen().Contains("camera:")));
            session.Do("scan " + Card);
            Assert.True(session.WaitUntil(() => login.FidelityCardNumber == Card && session.ViewModel<LoginViewModel>() == login));

            Run(session, () => login.FidelityCardPassword = Code);
            Submit(session, login);
            Assert.True(session.WaitUntil(() => App.AppContext.FidelityCardNumber == Card, 15000));
        }

        // The card tab's card opens the full screen card, which its close button shuts.
        [AppFact]
        public void MyCard_FullScreen_OpensAndCloses()
        {
            using var session = LoggedIn(_server);
            DeclineNotifications(session);
            Run(session, () => Navigation.SelectTab(Bill.UI.TabControl.Tabs.MaCarte));
            Assert.True(session.WaitUntil(() => session.Screen().Contains("tap: " + TextResources.MasquerNumCarteFid_Modal_Titre)));
            var card = session.OnMain(() => Navigation.GetTabControlStack().FirstOrDefault()?.BindingContext as Bill.ViewModels.MaCarte.FidelityCardViewModel);
            Assert.NotNull(card);

            Run(session, () => card.GoToFullscreenCommand.Execute(null));
            Assert.True(session.WaitUntil(() => Modal<Bill.ViewModels.MaCarte.Fullscreen.FullscreenFidelityCardViewModel>(session) != null));
            var fullscreen = Modal<Bill.ViewModels.MaCarte.Fullscreen.FullscreenFidelityCardViewModel>(session);
            Assert.False(fullscreen.IsShowingFidelityCardNumber);
            // The full-screen card shows the card's (masked) number, and its close tap shuts it.
            Assert.Contains("* * * * * 7", session.Screen());

            session.Tap("compte_monCompte_carteWindowed");
            Assert.True(session.WaitUntil(() => Modal<Bill.ViewModels.MaCarte.Fullscreen.FullscreenFidelityCardViewModel>(session) == null));
        }

        // The savings pot's history (MonCompte/RecupererInformationsDecagnottage), its periods oldest first.
        [AppFact]
        public void SavingsPot_History_ListsThePeriodsOldestFirst()
        {
            using var session = LoggedIn(_server);
            var pot = new CagnotteViewModel();
            Run(session, () => Navigation.Push(pot));
            Assert.True(session.WaitUntil(() => session.ViewModel<CagnotteViewModel>() == pot, 15000));

            Run(session, () => pot.GoToCagnotteHistoryCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<DecagnottageHistoryViewModel>()?.DecagnottageHistoryGroupList?.Count == 2, 15000));
            var groups = session.ViewModel<DecagnottageHistoryViewModel>().DecagnottageHistoryGroupList;
            Assert.Equal(new[] { 10, 11 }, groups.Select(group => group.StartDate.Month));
            Assert.Equal(new[] { 1, 2 }, groups.Select(group => group.Count));
        }

        /// <summary>Declines the notification question the first home puts in front, if it does.</summary>
        static void DeclineNotifications(AppSession session)
        {
            if (session.WaitUntil(() => session.ViewModel<Bill.ViewModels.Notifications.AskNotificationViewModel>() != null, 5000))
                session.Tap(TextResources.Notification_PopUp_Refuser);
        }

        /// <summary>The account hub's preferences, on their settings tab.</summary>
        static void OpenSettings(AppSession session)
        {
            var hub = new MonCompteViewModel();
            Run(session, () => Navigation.Push(hub));
            Run(session, () => hub.GoToPreferencesCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<PreferencesViewModel>() != null, 15000));
            session.Tap(TextResources.Preferences_Reglages_Titre);
        }

        // The settings open the consent preference centre as the app set up the consent
        // (MOCK_LOCAL's key); a category turned off there is saved.
        [AppFact]
        public void Settings_OpenThePreferenceCentre_WhoseChoiceIsSaved()
        {
            using var session = AppSession.Start(_server);
            var settings = System.IO.Path.Combine(session.DataFolder, "consent.settings.json");
            System.IO.File.WriteAllText(settings, "{\"MockLocalOneTrustApiKey\": \"test\"}");
            Environment.SetEnvironmentVariable(ConfigurationSettings.SettingsFileSetting, settings);
            session.ChooseStore();
            // The banner the environment's choice showed was accepted in full (AppSession does so).
            Assert.True(OneTrust.OneTrustBuilder.Instance.GetConsentValueForCategory(OneTrust.OneTrustBuilder.TargetedAdvertisingCategory));
            PastTheTour(session);
            OpenSettings(session);

            session.Tap(TextResources.OneTrust_Traceur_access);
            Assert.True(session.WaitUntil(() => session.ViewModel<OneTrust.ViewModels.MesConsentementsViewModel>() != null));
            var centre = session.ViewModel<OneTrust.ViewModels.MesConsentementsViewModel>();
            Run(session, () =>
            {
                centre.Categories[3].IsEnabled = false;
                centre.ValidateChoicesCommand.Execute(null);
            });

            Assert.True(session.WaitUntil(() => OneTrust.OneTrustBuilder.Instance.GetConsentValueForCategory(OneTrust.OneTrustBuilder.TargetedAdvertisingCategory) == false));
            Assert.True(OneTrust.OneTrustBuilder.Instance.GetConsentValueForCategory(OneTrust.OneTrustBuilder.PerformanceAndAudienceMeasurementCategory));
        }

        // The staff device's "clear cache" forgets the card and, once confirmed, goes back to the onboarding.
        [AppFact]
        public void Settings_ClearCache_ForgetsTheCard_AndGoesBackToTheOnboarding()
        {
            using var session = LoggedIn(_server);
            PastTheTour(session);
            OpenSettings(session);

            session.Tap(TextResources.Preferences_Reglages_DevViderCache);
            Assert.True(session.WaitUntil(() => session.Alerts.Any(alert => alert.Contains("Le cache a été vidé.")), 15000));
            Assert.Null(App.AppContext.FidelityCardNumber);
            session.Tap("Oui");

            Assert.True(session.WaitUntil(() => session.Page?.GetType().Name == "OnBoardingPresentationView", 15000));
        }
    }
}
