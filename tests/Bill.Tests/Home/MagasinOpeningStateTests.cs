/*
 * Checks how the store's opening state is worked out from its hours. Each test puts a
 * ReferentialMagasin in the shared AppContext.Context.CurrentMagasin, runs
 * MagasinOpeningStateUpdater.Update, then reads back the state text, the shown time and the
 * open-or-will-open-today flag from that same context. Hours are placed relative to the current
 * time of day, so each case keeps its meaning whenever it runs. The class sits in
 * BillSettingsCollection because that shared context is static.
 */
using System;
using System.Collections.Generic;
using Bill.Business.Models.Referentials;
using Bill.Business.Resources;
using Bill.ViewModels.Magasin;
using Xunit;

namespace Bill.Tests.Home
{
    /// <summary>
    /// The store's opening state (home header, store page) as MagasinOpeningStateUpdater works it
    /// out from today's hours: open until, opens at, closed.
    /// </summary>
    [Collection(BillSettingsCollection.Name)]
    public class MagasinOpeningStateTests
    {
        /// <summary>
        /// Turns a minute offset into a time of day around now; for example, -120 at 10:00 gives
        /// 08:00. The None sentinel gives null, an empty hour slot.
        /// </summary>
        private static TimeSpan? At(int minutesFromNow) =>
            minutesFromNow == int.MinValue ? (TimeSpan?)null : DateTime.Now.TimeOfDay.Add(TimeSpan.FromMinutes(minutesFromNow));

        /// <summary>
        /// Formats a slot's hours and minutes, each two digits, through a resource format. The slot
        /// must be set, since Value is read without a check.
        /// </summary>
        private static string HhMm(TimeSpan? time, string format) =>
            string.Format(format, time.Value.Hours.ToString("00"), time.Value.Minutes.ToString("00"));

        /// <summary>
        /// InlineData hands in plain ints, so this sentinel marks a slot with no hour.
        /// </summary>
        private const int None = int.MinValue;

        public enum Expected { Open, OpensLater, Closed }

        /// <summary>
        /// shownTime indexes times: 0 morning opening, 1 morning closing, 2 afternoon opening, 3
        /// afternoon closing. Closed cases pass -1 because no time is checked. For example, in the
        /// second case at 10:00 the morning runs from 09:00 to 11:00, so index 1 gives "open until
        /// 11:00".
        /// </summary>
        [Theory]
        // continuous day, opened this morning, closes later: open until the afternoon closing
        [InlineData(-120, None, None, 120, Expected.Open, 3)]
        // morning range running now: open until the morning closing
        [InlineData(-60, 60, 120, 240, Expected.Open, 1)]
        // opens later this morning
        [InlineData(60, 120, 180, 240, Expected.OpensLater, 0)]
        // lunch break: opens again in the afternoon
        [InlineData(-240, -60, 60, 240, Expected.OpensLater, 2)]
        // afternoon only, not yet open
        [InlineData(None, None, 60, 240, Expected.OpensLater, 2)]
        // afternoon only, already closed
        [InlineData(None, None, -240, -60, Expected.Closed, -1)]
        // closed for the day
        [InlineData(-240, -180, -120, -60, Expected.Closed, -1)]
        // no hours today
        [InlineData(None, None, None, None, Expected.Closed, -1)]
        public void OpeningStateComesFromTodaysHours(int debutMatin, int finMatin, int debutAprem, int finAprem, Expected expected, int shownTime)
        {
            // Numbers days from Monday (0) to Sunday (6): Sunday gives (0+6)%7=6 and Monday gives
            // (1+6)%7=0. The Day strings below use this numbering.
            var today = ((int)DateTime.Now.DayOfWeek + 6) % 7;
            var hours = new HoraireResponse
            {
                Day = today.ToString(),
                HoraireDebutMatin = At(debutMatin),
                HoraireFinMatin = At(finMatin),
                HoraireDebutAprem = At(debutAprem),
                HoraireFinAprem = At(finAprem)
            };
            // A wide-open entry for tomorrow, listed first, so the updater has to pick today's
            // entry by its Day rather than by its place in the list.
            var otherDay = new HoraireResponse { Day = ((today + 1) % 7).ToString(), HoraireDebutMatin = At(-600), HoraireFinAprem = At(600) };
            AppContext.Context.CurrentMagasin = new ReferentialMagasin
            {
                Horaires = new List<HoraireResponse> { otherDay, hours },
                HorairesExceptionnels = new List<HoraireExceptionnelResponse>()
            };

            // Update writes its results into AppContext.Context, and the checks below read them
            // from there.
            MagasinOpeningStateUpdater.Update();

            var times = new[] { hours.HoraireDebutMatin, hours.HoraireFinMatin, hours.HoraireDebutAprem, hours.HoraireFinAprem };
            switch (expected)
            {
                case Expected.Open:
                    Assert.Equal(TextResources.Home_Horaire_Ouvert, AppContext.Context.CurrentMagasinStateText);
                    Assert.Equal(HhMm(times[shownTime], TextResources.Home_Horaire_OuvertJusqua), AppContext.Context.CurrentMagasinHoraire);
                    Assert.True(AppContext.Context.CurrentMagasinIsOpenOrWillOpenToday);
                    break;
                case Expected.OpensLater:
                    Assert.Equal(TextResources.Home_Horaire_OuvreProchainement, AppContext.Context.CurrentMagasinStateText);
                    Assert.Equal(HhMm(times[shownTime], TextResources.Home_Horaire_OpenAt), AppContext.Context.CurrentMagasinHoraire);
                    Assert.True(AppContext.Context.CurrentMagasinIsOpenOrWillOpenToday);
                    break;
                default:
                    Assert.Equal(TextResources.Home_Horaire_Fermeture, AppContext.Context.CurrentMagasinStateText);
                    // A closed store shows no time at all, not a null.
                    Assert.Equal(string.Empty, AppContext.Context.CurrentMagasinHoraire);
                    Assert.False(AppContext.Context.CurrentMagasinIsOpenOrWillOpenToday);
                    break;
            }
        }

        [Fact]
        public void AnExceptionalClosureTodayOverridesTheWeeklyHours()
        {
            var today = ((int)DateTime.Now.DayOfWeek + 6) % 7;
            AppContext.Context.CurrentMagasin = new ReferentialMagasin
            {
                Horaires = new List<HoraireResponse>
                {
                    new HoraireResponse { Day = today.ToString(), HoraireDebutMatin = At(-120), HoraireFinAprem = At(120) }
                },
                HorairesExceptionnels = new List<HoraireExceptionnelResponse>
                {
                    new HoraireExceptionnelResponse { IsFermetureExceptionnel = true, DateHoraireExceptionnel = DateTime.Today, Label = "Fermé aujourd'hui" }
                }
            };

            // Today's weekly hours alone would give an open store, so a closed result can only
            // come from the exceptional closure.
            MagasinOpeningStateUpdater.Update();

            Assert.Equal(TextResources.Home_Horaire_Fermeture, AppContext.Context.CurrentMagasinStateText);
            Assert.False(AppContext.Context.CurrentMagasinIsOpenOrWillOpenToday);
        }

        [Fact]
        public void AnExceptionalClosureOfAnotherYearLeavesTheWeeklyHours()
        {
            var today = ((int)DateTime.Now.DayOfWeek + 6) % 7;
            var hours = new HoraireResponse { Day = today.ToString(), HoraireDebutMatin = At(-120), HoraireFinAprem = At(120) };
            AppContext.Context.CurrentMagasin = new ReferentialMagasin
            {
                Horaires = new List<HoraireResponse> { hours },
                HorairesExceptionnels = new List<HoraireExceptionnelResponse>
                {
                    // four years back: the same day of the year
                    new HoraireExceptionnelResponse { IsFermetureExceptionnel = true, DateHoraireExceptionnel = DateTime.Today.AddYears(-4), Label = "Fermé" }
                }
            };

            // The closure matches today's month and day but not its year. An open state here shows
            // that the year is compared too.
            MagasinOpeningStateUpdater.Update();

            Assert.Equal(TextResources.Home_Horaire_Ouvert, AppContext.Context.CurrentMagasinStateText);
            Assert.Equal(HhMm(hours.HoraireFinAprem, TextResources.Home_Horaire_OuvertJusqua), AppContext.Context.CurrentMagasinHoraire);
        }
    }
}
