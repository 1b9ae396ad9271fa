/*
 * These tests drive the consent banner and the preference centre through their view models and the
 * popup and navigation stacks, then read back what OneTrustBuilder reports for each category. The
 * constructor rebuilds a clean state before every test, and each test then executes accept, reject
 * or validate commands and checks the saved values. A second class checks how the builder types
 * the preference keys it lists.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneTrust;
using OneTrust.ViewModels;
using OneTrust.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace Bill.Tests.OneTrustTests
{
    /// <summary>
    /// Consent banner and preference centre (006) on the consent SDK stand-in: every test starts from
    /// no saved consent. They share OneTrustBuilder's one instance, so they run one at a time.
    /// </summary>
    [Collection("OneTrust")]
    public class ConsentTests
    {
        /// <summary>
        /// Counts the consent-change callbacks passed to Init. It is static and only ever increases
        /// across tests, so tests compare it with a snapshot taken before acting, never with an
        /// absolute value.
        /// </summary>
        static int _consentChanges;

        /// <summary>
        /// The four categories besides the strictly necessary one. AssertSaved expects every one of
        /// them to hold the same value after accept-all or reject-all.
        /// </summary>
        static readonly string[] OptionalCategories =
        {
            OneTrustBuilder.PerformanceAndAudienceMeasurementCategory,
            OneTrustBuilder.ContentPersonalizationCategory,
            OneTrustBuilder.TargetedAdvertisingCategory,
            OneTrustBuilder.SocialMediaCategory
        };

        /// <summary>
        /// Constructors cannot await, so each async step blocks on GetResult. The builder is
        /// initialised before RemoveCache so the removal acts on the initialised instance. Popups
        /// left by an earlier test are popped, and navigation returns to root without animation, so
        /// stack checks only see this test's pages.
        /// </summary>
        public ConsentTests()
        {
            FormsTestPlatform.Init();
            Bill.Tests.Harness.AppSession.ForgetConsentClient();
            OneTrustBuilder.Instance.Init(() => Task.CompletedTask, () => Interlocked.Increment(ref _consentChanges),
                new List<OneTrustBuilder.UrlLinkOnTextPart>(), "domain-key").GetAwaiter().GetResult();
            OneTrustBuilder.Instance.RemoveCache();
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                PopupNavigation.Instance.PopAllAsync().GetAwaiter().GetResult();
            Application.Current.MainPage.Navigation.PopToRootAsync(false).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Returns null when ShowBanner pushes nothing or the top popup is not a banner page. A
        /// test relies on this to check that the banner is not shown once consent is saved.
        /// </summary>
        static async Task<BandeauConsentementPage> ShowBannerAsync()
        {
            await OneTrustBuilder.Instance.ShowBanner();
            return PopupNavigation.Instance.PopupStack.LastOrDefault() as BandeauConsentementPage;
        }

        /// <summary>
        /// Passing true checks the accept-all outcome and false the reject-all outcome; either way
        /// a cache must exist.
        /// </summary>
        static void AssertSaved(bool optionalValue)
        {
            Assert.True(OneTrustBuilder.Instance.HasCache());
            // The strictly necessary category cannot be refused.
            Assert.True(OneTrustBuilder.Instance.GetConsentValueForCategory(OneTrustBuilder.StrictlyNecessaryCategory));
            Assert.All(OptionalCategories, id => Assert.Equal(optionalValue, OneTrustBuilder.Instance.GetConsentValueForCategory(id)));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task Banner_AcceptOrRejectAll_SavesEveryCategoryAndClosesTheBanner(bool accept)
        {
            Assert.True(OneTrustBuilder.Instance.IsInit());
            // With nothing saved, a category reads as null rather than false.
            Assert.Null(OneTrustBuilder.Instance.GetConsentValueForCategory(OneTrustBuilder.TargetedAdvertisingCategory));
            // Snapshot so the single expected change can be checked however many earlier tests
            // raised the counter.
            var changes = _consentChanges;

            var banner = await ShowBannerAsync();
            Assert.NotNull(banner);
            var viewModel = (BandeauConsentementViewModel)banner.BindingContext;
            Assert.True(viewModel.Consent.HasAcceptAll);
            (accept ? viewModel.AcceptAllCommand : viewModel.RejectAllCommand).Execute(null);

            // The command closes the banner synchronously, since the stack is checked right after
            // Execute without awaiting.
            Assert.DoesNotContain(banner, PopupNavigation.Instance.PopupStack);
            AssertSaved(accept);
            // Exactly one change notification per accept-all or reject-all.
            Assert.Equal(changes + 1, _consentChanges);
            // Once consent is saved the banner is not shown again.
            Assert.Null(await ShowBannerAsync());
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PreferenceCentre_AcceptOrRejectAll_SavesEveryCategory(bool accept)
        {
            var viewModel = new MesConsentementsViewModel();
            // Five entries: the always-enabled strictly necessary category first, then the four
            // optional ones.
            Assert.Equal(5, viewModel.Categories.Count);
            Assert.True(viewModel.Categories[0].IsAlwaysEnabled);

            (accept ? viewModel.AcceptAllCommand : viewModel.RejectAllCommand).Execute(null);

            AssertSaved(accept);
            // A new preference centre reads the saved values.
            Assert.All(new MesConsentementsViewModel().Categories.Skip(1), c => Assert.Equal(accept, c.IsEnabled));
        }

        [Fact]
        public void PreferenceCentre_ToggleOneCategory_IsSavedAndReadBackByANewInstance()
        {
            var viewModel = new MesConsentementsViewModel();
            // Categories come in the order of the preference centre's groups: 1 to 5.
            var targetedAdvertising = viewModel.Categories[3];
            // The builder reports null before any choice, while the view model shows that unset
            // state as disabled.
            Assert.False(targetedAdvertising.IsEnabled);

            targetedAdvertising.IsEnabled = true;
            // Validating saves every category. Performance was left untouched, so it is saved as
            // false, as checked two lines later.
            viewModel.ValidateChoicesCommand.Execute(null);

            Assert.True(OneTrustBuilder.Instance.GetConsentValueForCategory(OneTrustBuilder.TargetedAdvertisingCategory));
            Assert.False(OneTrustBuilder.Instance.GetConsentValueForCategory(OneTrustBuilder.PerformanceAndAudienceMeasurementCategory));
            Assert.True(OneTrustBuilder.Instance.GetConsentValueForCategory(OneTrustBuilder.StrictlyNecessaryCategory));
            // The consent file is written under the directory named by BILL_DATA_DIR.
            Assert.True(File.Exists(Path.Combine(System.Environment.GetEnvironmentVariable("BILL_DATA_DIR"), cmpsdk.CMPSDK.ConsentFileName)));

            var reopened = new MesConsentementsViewModel();
            Assert.True(reopened.Categories[3].IsEnabled);
            // Index 1 is performance measurement, which keeps its saved false value.
            Assert.False(reopened.Categories[1].IsEnabled);

            // Turning the category off and validating again overwrites the earlier true.
            reopened.Categories[3].IsEnabled = false;
            reopened.ValidateChoicesCommand.Execute(null);
            Assert.False(OneTrustBuilder.Instance.GetConsentValueForCategory(OneTrustBuilder.TargetedAdvertisingCategory));
        }

        [Fact]
        public async Task Banner_ManageMySettings_OpensThePreferenceCentreWhoseCookieDetailListsTheCategorysCookies()
        {
            var banner = await ShowBannerAsync();

            ((BandeauConsentementViewModel)banner.BindingContext).GoToConsentementCommand.Execute(null);

            // Choosing to manage settings removes the banner popup and pushes the preference
            // centre onto the main navigation stack.
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            var preferenceCentre = Assert.IsType<MesConsentementsPage>(Application.Current.MainPage.Navigation.NavigationStack.Last());
            // Index 1 is the performance category, whose title the detail page must carry.
            var performance = ((MesConsentementsViewModel)preferenceCentre.BindingContext).Categories[1];
            performance.DetailCookiesCommand.Execute(null);

            var detail = Assert.IsType<DetailCookiesConsentementPage>(Application.Current.MainPage.Navigation.NavigationStack.Last());
            var detailViewModel = (DetailCookiesConsentementViewModel)detail.BindingContext;
            Assert.Equal(performance.Title, detailViewModel.Title);
            Assert.NotEmpty(detailViewModel.ConsentSdks);
            // Nothing is saved by opening the pages.
            Assert.False(OneTrustBuilder.Instance.HasCache());
        }

        [Fact]
        public async Task RemoveCache_ForgetsTheConsentAndShowsTheBannerAgain()
        {
            ((BandeauConsentementViewModel)(await ShowBannerAsync()).BindingContext).AcceptAllCommand.Execute(null);
            Assert.True(OneTrustBuilder.Instance.HasCache());
            // Captured before removal so the identifier can be compared afterwards.
            var dataSubjectId = cmpsdk.CMPSDK.sharedInstance.dataSubjectID;

            OneTrustBuilder.Instance.RemoveCache();

            Assert.False(OneTrustBuilder.Instance.HasCache());
            Assert.Null(OneTrustBuilder.Instance.GetConsentValueForCategory(OneTrustBuilder.ContentPersonalizationCategory));
            // The client keeps the data subject across the removal.
            Assert.Equal(dataSubjectId, cmpsdk.CMPSDK.sharedInstance.dataSubjectID);
            Assert.NotNull(await ShowBannerAsync());
        }
    }

    [Collection("OneTrust")]
    public class OneTrustPreferencesKeysTests
    {
        /// <summary>
        /// Only the platform is initialised here; the test sets and removes its own preference key.
        /// </summary>
        public OneTrustPreferencesKeysTests() => FormsTestPlatform.Init();

        [Fact]
        public void SavedConsentKeys_AreKeptWithTheirType_OnlyOneDigitCategoriesAreIntegers()
        {
            // The saved key list is a JSON array string. It mixes a one-digit category key, a
            // two-digit one, and a key that is also in the builder's fixed list.
            Xamarin.Essentials.Preferences.Set("OneTrust_savedConsentKeys", "[\"OneTrust_4\",\"OneTrust_10\",\"OneTrust_lastConsentDate\"]");
            try
            {
                var keys = OneTrustBuilder.GetOneTrustPreferencesKeys();

                // "OneTrust_4" has a single-digit suffix and is typed int, while "OneTrust_10" has
                // two digits and stays string.
                Assert.Contains(("OneTrust_4", typeof(int)), keys);
                Assert.Contains(("OneTrust_10", typeof(string)), keys);
                // Fixed keys are listed even when the saved list does not name them.
                Assert.Contains(("OneTrust_DidCollectConsentFromBanner", typeof(string)), keys);
                // A saved key that repeats a fixed one is listed once.
                Assert.Single(keys, k => k.Item1 == "OneTrust_lastConsentDate");
            }
            finally
            {
                // Removed in finally so later tests never see this key, even when an assertion
                // fails.
                Xamarin.Essentials.Preferences.Remove("OneTrust_savedConsentKeys");
            }
        }
    }
}
