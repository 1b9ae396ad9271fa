/*
 * Backs the page that lists a game's challenges and the date they end. The constructor maps each
 * challenge model to an item once, so later changes to the source list never reach Challenges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.Jeux;
using Bill.Business.Resources;
using static Bill.Business.Services.BatchProxyService;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;

namespace Bill.ViewModels.Jeux.Tombola.Game
{
    public class TombolaGameChallengesViewModel : PageViewModelBase
    {
        private DateTime _dateDesactivationDefi;
        private List<ChallengeItemViewModel> _challengesItems;

        public List<ChallengeItemViewModel> Challenges
        {
            get => _challengesItems;
            set => SetDataBoundProperty(ref _challengesItems, value);
        }

        public TombolaGameChallengesViewModel(
                List<Challenge> challenges,
                DateTime dateDeactivated
            ) : base(
                    StatisticsInfo.Modules.Tombola,
                    TrackView.None
                )
        {
           // Writes the field directly, so no change notification is raised during construction; a
           // null challenges list throws here.
           _challengesItems = challenges.Select(challenge => ChallengeItemViewModel.MapFromChallenge(challenge)).ToList(); 

            _dateDesactivationDefi = dateDeactivated;
        }

        public string DateDeactivatedFormatted => _dateDesactivationDefi.ToFormattedDate(true, true);

        public string DateDesactivationFormated => string.Format(TextResources.Tombola_DefiListe_DateFin, DateDeactivatedFormatted);

        public override void OnAppearing()
        {
            base.OnAppearing();

            // Waits 100 ms on the UI thread, then raises the notification so bound views re-read
            // the end date text after the page shows.
            ThreadHelper.InvokeOnUIThread(async () =>
            {
                await Task.Delay(100);
                OnPropertyChanged(nameof(DateDesactivationFormated));
            });
        }
    }
}
