/*
 * Works out whether the current magasin is open today and writes the result into four AppContext
 * fields: the computation date, a status text, a time message and an open-or-opening flag. Update
 * picks today's schedule, preferring an exceptional one over the weekly entry flagged IsToday.
 * UpdateHoraire then compares the schedule's morning and afternoon times with the current time of
 * day. Any exception in either step is swallowed, leaving the previous state in place.
 */
using System;
using System.Linq;
using Bill.Business.Models.Magasin;
using Bill.Business.Resources;

namespace Bill.ViewModels.Magasin
{
    class MagasinOpeningStateUpdater
    {
        internal static void Update()
        {
            if (AppContext.Context.CurrentMagasin == null)
                return;

            try
            {
                // With no weekly schedule nothing is written, even when exceptional dates exist.
                // Single throws if two exceptional entries fall on today, and the catch then
                // leaves the state unchanged.
                if (AppContext.Context.CurrentMagasin.Horaires != null)
                {
                    // An exceptional schedule dated today takes precedence over the weekly
                    // schedule; the full date is compared, so a date from another year does not
                    // match.
                    if (AppContext.Context.CurrentMagasin.HorairesExceptionnels?.Any(horaire => horaire.DateHoraireExceptionnel?.Date == DateTime.Today) == true)
                        UpdateHoraire(new Horaire(AppContext.Context.CurrentMagasin.HorairesExceptionnels
                            .Single(horaire => horaire.DateHoraireExceptionnel.HasValue && horaire.DateHoraireExceptionnel.Value.Date == DateTime.Today)));
                    else
                    {
                        // If no weekly entry is for today, null is passed, which still writes a
                        // closed status with an empty message.
                        UpdateHoraire(AppContext.Context.CurrentMagasin.Horaires.Select(horaireResponse => new Horaire(horaireResponse))
                            .FirstOrDefault(horaire => horaire.IsToday));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static void UpdateHoraire(Horaire horaire)
        {
            // These defaults describe a closed magasin. The branches below are tried in order, and
            // the first matching time window overrides them.
            string status = TextResources.Home_Horaire_Fermeture;
            string horaireMessage;
            bool open = false;
            if (horaire == null)
                horaireMessage = string.Empty;
            else if (horaire.HoraireDebutMatin.HasValue && horaire.HoraireDebutMatin.Value.TotalMinutes > DateTime.Now.TimeOfDay.TotalMinutes)
            {
                // Reached while the morning opening is still ahead. Open is set to true, so the
                // flag also covers a magasin that opens later today. Example: with an opening at
                // 9:05 (545 minutes) and the time 8:00 (480), the message shows 09 and 05.
                open = true;
                status = TextResources.Home_Horaire_OuvreProchainement;
                horaireMessage = string.Format(TextResources.Home_Horaire_OpenAt, horaire.HoraireDebutMatin.Value.Hours.ToString("00"), horaire.HoraireDebutMatin.Value.Minutes.ToString("00"));
            }
            else if (horaire.HoraireFinMatin.HasValue && horaire.HoraireDebutAprem.HasValue
                && horaire.HoraireFinMatin.Value.TotalMinutes < DateTime.Now.TimeOfDay.TotalMinutes && horaire.HoraireDebutAprem.Value.TotalMinutes > DateTime.Now.TimeOfDay.TotalMinutes)
            {
                // Lunch break: past the morning close but before the afternoon opening. Example
                // with 9:00–12:00 and 14:00–19:00 at 12:30: 720 < 750 and 840 > 750, so the
                // message gives 14 and 00.
                open = true;
                status = TextResources.Home_Horaire_OuvreProchainement;
                horaireMessage = string.Format(TextResources.Home_Horaire_OpenAt, horaire.HoraireDebutAprem.Value.Hours.ToString("00"), horaire.HoraireDebutAprem.Value.Minutes.ToString("00"));
            }
            else if (!horaire.HoraireDebutMatin.HasValue && horaire.HoraireDebutAprem.HasValue && horaire.HoraireDebutAprem.Value.TotalMinutes > DateTime.Now.TimeOfDay.TotalMinutes)
            {
                // Days with only an afternoon window, before it opens.
                open = true;
                status = TextResources.Home_Horaire_OuvreProchainement;
                horaireMessage = string.Format(TextResources.Home_Horaire_OpenAt, horaire.HoraireDebutAprem.Value.Hours.ToString("00"), horaire.HoraireDebutAprem.Value.Minutes.ToString("00"));
            }
            else if (horaire.HoraireFinMatin.HasValue && horaire.HoraireDebutMatin.HasValue && horaire.HoraireDebutMatin.Value.TotalMinutes < DateTime.Now.TimeOfDay.TotalMinutes  && horaire.HoraireFinMatin.Value.TotalMinutes > DateTime.Now.TimeOfDay.TotalMinutes)
            {
                // Inside the morning window, the message gives the morning closing time.
                open = true;
                status = TextResources.Home_Horaire_Ouvert;
                horaireMessage = string.Format(TextResources.Home_Horaire_OuvertJusqua, horaire.HoraireFinMatin.Value.Hours.ToString("00"), horaire.HoraireFinMatin.Value.Minutes.ToString("00"));
            }
            else if (!horaire.HoraireFinMatin.HasValue && horaire.HoraireDebutMatin.HasValue && horaire.HoraireFinAprem.HasValue
                && horaire.HoraireDebutMatin.Value.TotalMinutes < DateTime.Now.TimeOfDay.TotalMinutes && horaire.HoraireFinAprem.Value.TotalMinutes > DateTime.Now.TimeOfDay.TotalMinutes)
            {
                // A morning opening with an afternoon closing but no morning close is treated as
                // one continuous span.
                open = true;
                status = TextResources.Home_Horaire_Ouvert;
                horaireMessage = string.Format(TextResources.Home_Horaire_OuvertJusqua, horaire.HoraireFinAprem.Value.Hours.ToString("00"), horaire.HoraireFinAprem.Value.Minutes.ToString("00"));
            }
            else if (horaire.HoraireDebutAprem.HasValue && horaire.HoraireFinAprem.HasValue && horaire.HoraireDebutAprem.Value.TotalMinutes < DateTime.Now.TimeOfDay.TotalMinutes
                && horaire.HoraireFinAprem.Value.TotalMinutes > DateTime.Now.TimeOfDay.TotalMinutes)
            {
                // Inside the afternoon window. At 20:00 in the example above every test fails, and
                // the final else keeps the closed status with an empty message.
                open = true;
                status = TextResources.Home_Horaire_Ouvert;
                horaireMessage = string.Format(TextResources.Home_Horaire_OuvertJusqua, horaire.HoraireFinAprem.Value.Hours.ToString("00"), horaire.HoraireFinAprem.Value.Minutes.ToString("00"));
            }
            else if (!horaire.HoraireFinMatin.HasValue && !horaire.HoraireDebutMatin.HasValue && horaire.HoraireDebutAprem.HasValue && horaire.HoraireDebutAprem.Value.TotalMinutes < DateTime.Now.TimeOfDay.TotalMinutes
                && horaire.HoraireFinAprem.HasValue && horaire.HoraireFinAprem.Value.TotalMinutes > DateTime.Now.TimeOfDay.TotalMinutes)
            {
                open = true;
                status = TextResources.Home_Horaire_Ouvert;
                horaireMessage = string.Format(TextResources.Home_Horaire_OuvertJusqua, horaire.HoraireFinAprem.Value.Hours.ToString("00"), horaire.HoraireFinAprem.Value.Minutes.ToString("00"));
            }
            else
                horaireMessage = string.Empty;

            // All four fields are assigned on each call, including the closed case, and are
            // stamped with the date they were computed.
            AppContext.Context.CurrentHoraireComputed = DateTime.Today;
            AppContext.Context.CurrentMagasinStateText = status;
            AppContext.Context.CurrentMagasinHoraire = horaireMessage;
            AppContext.Context.CurrentMagasinIsOpenOrWillOpenToday = open;
        }
    }
}
