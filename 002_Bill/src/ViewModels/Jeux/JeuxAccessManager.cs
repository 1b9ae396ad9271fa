/*
 * Sends a game entry the user picked to the screen for its JeuType, using the navigation service
 * resolved through DependencyService on each call. Tombola, Grattage and Weko push their own view
 * models. The other types open a WebContentViewModel on the entry's national URL and title, and
 * differ only in statistics module, history keeping, extra tracking and, for Vignettage, a URL
 * produced later by GetVignettageUrlAsync.
 */
using System.Threading;
using System.Threading.Tasks;
using Bill.Business.Models.Jeux;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core;
using Bill.Services;
using Bill.ViewModels.Jeux.Grattage;
using Bill.ViewModels.Jeux.Tombola.TombolaList;
using Bill.ViewModels.LuckyCart;
using Bill.ViewModels.WebContent;
using Xamarin.Forms;
using static Bill.Business.Models.Jeux.JeuResponse;

namespace Bill.ViewModels.Jeux
{
    public static class JeuxAccessManager
    {
        /// <summary>
        /// Reads only Type, NationalAccessUrl, NationalTitle, InternStatKey and FirebaseKey from
        /// the entry, and every branch ends in a single navigation call.
        /// </summary>
        internal static void GoToGame(JeuAccessItemViewModel jeuAccess)
        {
            var navigationService = DependencyService.Get<NavigationService>();

            switch (jeuAccess.Type)
            {
                case JeuType.Tombola:
                    navigationService.Push<TombolaListViewModel>
                    (
                        generateOnBackupStack: true
                    );
                    break;

                case JeuType.Grattage:
                    navigationService.Push<GrattageListViewModel>
                    (
                        generateOnBackupStack: true
                    );
                    break;

                case JeuType.Weko:
                    navigationService.Push<Weko.WekoHomeViewModel>
                    (
                        generateOnBackupStack: true
                    );
                    break;

                // Both types share this branch, and the statistics module is picked by type:
                // Mirabet reports MirabetAuPsv and LuckyCarte2 reports LuckyCarte2.
                case JeuType.Mirabet:
                case JeuType.LuckyCarte2:
                    // When confirmation is required, the popup gets the URL and title to redirect
                    // to, and the method returns without pushing a web view; the popup is not
                    // awaited.
                    if (LuckyCartEmailConfirmationPopinViewModel.IsConfirmationRequired())
                    {
                        var popin = new LuckyCartEmailConfirmationPopinViewModel(
                            luckyCartUrlRedirect: jeuAccess.NationalAccessUrl,
                            luckyCartWebviewTitle: jeuAccess.NationalTitle,
                            statisticsInfo: jeuAccess.Type == JeuType.Mirabet ? StatisticsInfo.Modules.MirabetAuPsv : StatisticsInfo.Modules.LuckyCarte2);

                        navigationService.PushPopupAsync(popin).FireAndForget();

                        return;
                    }

                    navigationService.Push(new WebContentViewModel(
                        url: jeuAccess.NationalAccessUrl,
                        title: jeuAccess.NationalTitle,
                        statisticsInfo: jeuAccess.Type == JeuType.Mirabet ? StatisticsInfo.Modules.MirabetAuPsv : StatisticsInfo.Modules.LuckyCarte2));
                    break;

                case JeuType.Reservation:
                case JeuType.ModeTelecommande:
                case JeuType.ModeClassementReservations:
                case JeuType.ModeClassementParticipations:
                    // The view model is built before navigating because its ScreenName goes into
                    // the Firebase screen view; both statistics are recorded before the push.
                    var vm = new WebContentViewModel(
                        url: jeuAccess.NationalAccessUrl,
                        title: jeuAccess.NationalTitle,
                        statisticsInfo: StatisticsInfo.Modules.Ppv,
						keepHistory: true
						);

                    DependencyService.Get<StatisticsService>().AddStatistic(jeuAccess.InternStatKey);
                    DependencyService.Get<FirebaseStatisticService>().SendScreenView(jeuAccess.FirebaseKey, vm.ScreenName);

                    navigationService.Push(vm);
                    break;

                case JeuType.Vignettage:
                    // Passes the method group rather than a string, so the web view gets a
                    // delegate that produces the address asynchronously with a cancellation token.
                    navigationService.Push(new WebContentViewModel(
                        url: GetVignettageUrlAsync,
                        title: jeuAccess.NationalTitle,
                        statisticsInfo: StatisticsInfo.Modules.Vignettage));
                    break;
                // Any other type, including values not listed above, opens the national URL as the
                // reservation group does but records no extra statistics.
                default:
                    var webContentVM = new WebContentViewModel(
                        url: jeuAccess.NationalAccessUrl,
                        title: jeuAccess.NationalTitle,
						statisticsInfo: StatisticsInfo.Modules.Ppv,
						keepHistory: true);
					navigationService.Push(webContentVM);
                    break;
            }
        }

        /// <summary>
        /// Fetches VignettageInfo for GET_VIGNETTAGE through CRCCacheService with the caller's
        /// token and returns its Url.
        /// </summary>
        private static async Task<string> GetVignettageUrlAsync(CancellationToken cancellationToken)
        {
            var response = await DependencyService.Get<CRCCacheService>().FetchAsync<Business.Models.Vignettage.VignettageInfo>(ServiceDescriptor.GET_VIGNETTAGE, cancellationToken);
            return response.Url;
        }
    }
}
