/*
 * Works out whether the current store is open, about to open or closed right now, and stores the
 * result on App.AppContext. Update chooses today's schedule: an exceptional schedule dated today
 * if there is one, else the first regular schedule flagged as today. UpdateHoraire then compares
 * that schedule's morning and afternoon times with the current time of day. It writes four values:
 * a state text, a formatted time, an open-or-will-open flag and today's date. Any exception is
 * caught and dropped, so the earlier values stay.
 */
using Bill.Data;
using Bill.Models.Magasin;
using System;
using System.Linq;

namespace Bill.UI.Magasin
{
    class MagasinOpeningStateUpdater
    {
        internal static void Update()
        {
            // With no store selected nothing is computed and the stored state is left as it was.
            if (App.AppContext.CurrentMagasin == null)
                return;

            try
            {
                // Exceptional schedules are only looked at when the regular list is non-null, so a
                // null regular list skips today's exception too.
                if (App.AppContext.CurrentMagasin.Horaires != null)
                {

                    // Matches on the full date, so only an exceptional schedule dated today counts.
                    if (App.AppContext.CurrentMagasin.HorairesExceptionnels?.Any(horaire => horaire.DateHoraireExceptionnel?.Date == DateTime.Today) == true)
                    {
                        // Single throws if two exceptional schedules share today's date;
                        // the catch below then swallows it and the state is left unchanged.
                        UpdateHoraire(new Models.Magasin.Horaire(App.AppContext.CurrentMagasin.HorairesExceptionnels.Single(horaire => horaire.DateHoraireExceptionnel.HasValue && horaire.DateHoraireExceptionnel.Value.Date == DateTime.Today)));
                    }
                    else
                    {
                        // If no regular schedule is for today, UpdateHoraire is not called and
                        // none of the four stored values change.
                        var horaireToUpdate = App.AppContext.CurrentMagasin.Horaires.Select(horaireResponse => new Horaire(horaireResponse)).FirstOrDefault(horaire => horaire.IsToday);

                        if (horaireToUpdate != null)
                        {
                            UpdateHoraire(horaireToUpdate);
                        }
                    }

                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// The branches are tried in order and the first match wins. Times are compared as minutes
        /// since midnight.
        /// </summary>
        private static void UpdateHoraire(Horaire horaire)
        {
            // Kept only by the final else branch, which means the store is closed for the rest of
            // today.
            string currentMagasinStateText = TextResources.Home_Horaire_Fermeture;
            string currentMagasinHoraire;
            bool currentMagasinIsOpenOrWillOpenToday = false;


            // Before the morning opening. For example, with an opening at 09:00 and the time now
            // 08:30, 540 > 510, so the text shows the opening time as "09" and "00".
            if (horaire.HoraireDebutMatin.HasValue && horaire.HoraireDebutMatin.Value.TotalMinutes > DateTime.Now.TimeOfDay.TotalMinutes)
            {
                currentMagasinIsOpenOrWillOpenToday = true;
                currentMagasinStateText = TextResources.Home_Horaire_OuvreProchainement;
                currentMagasinHoraire = string.Format(TextResources.Home_Horaire_OpenAt, horaire.HoraireDebutMatin.Value.Hours.ToString("00"), horaire.HoraireDebutMatin.Value.Minutes.ToString("00"));
            }
            else if (horaire.HoraireFinMatin.HasValue && horaire.HoraireDebutAprem.HasValue && horaire.HoraireFinMatin.Value.TotalMinutes < DateTime.Now.TimeOfDay.TotalMinutes && horaire.HoraireDebutAprem.Value.TotalMinutes > DateTime.Now.TimeOfDay.TotalMinutes)
            {
                // Between the end of the morning and the start of the afternoon (the midday
                // break), so the next opening is the afternoon start.
                currentMagasinIsOpenOrWillOpenToday = true;
                currentMagasinStateText = TextResources.Home_Horaire_OuvreProchainement;
                currentMagasinHoraire = string.Format(TextResources.Home_Horaire_OpenAt, horaire.HoraireDebutAprem.Value.Hours.ToString("00"), horaire.HoraireDebutAprem.Value.Minutes.ToString("00"));
            }
            else if (!horaire.HoraireDebutMatin.HasValue && horaire.HoraireDebutAprem.HasValue && horaire.HoraireDebutAprem.Value.TotalMinutes > DateTime.Now.TimeOfDay.TotalMinutes)
            {
                // No morning slot and the afternoon has not started yet.
                currentMagasinIsOpenOrWillOpenToday = true;
                currentMagasinStateText = TextResources.Home_Horaire_OuvreProchainement;
                currentMagasinHoraire = string.Format(TextResources.Home_Horaire_OpenAt, horaire.HoraireDebutAprem.Value.Hours.ToString("00"), horaire.HoraireDebutAprem.Value.Minutes.ToString("00"));
            }
            else if (horaire.HoraireFinMatin.HasValue && horaire.HoraireDebutMatin.HasValue && horaire.HoraireDebutMatin.Value.TotalMinutes < DateTime.Now.TimeOfDay.TotalMinutes &&
              horaire.HoraireFinMatin.Value.TotalMinutes > DateTime.Now.TimeOfDay.TotalMinutes)
            {
                // Inside the morning slot. For example, with a morning of 09:00–12:00 and the time
                // now 10:15, 540 < 615 < 720, so the text shows "open until 12:00".
                currentMagasinIsOpenOrWillOpenToday = true;
                currentMagasinStateText = TextResources.Home_Horaire_Ouvert;
                currentMagasinHoraire = string.Format(TextResources.Home_Horaire_OuvertJusqua, horaire.HoraireFinMatin.Value.Hours.ToString("00"), horaire.HoraireFinMatin.Value.Minutes.ToString("00"));
            }
            else if (!horaire.HoraireFinMatin.HasValue && horaire.HoraireDebutMatin.HasValue && horaire.HoraireFinAprem.HasValue && horaire.HoraireDebutMatin.Value.TotalMinutes < DateTime.Now.TimeOfDay.TotalMinutes
              && horaire.HoraireFinAprem.Value.TotalMinutes > DateTime.Now.TimeOfDay.TotalMinutes)
            {
                // A morning start with no morning end is read as one continuous span. That span
                // runs until the afternoon end.
                currentMagasinIsOpenOrWillOpenToday = true;
                currentMagasinStateText = TextResources.Home_Horaire_Ouvert;
                currentMagasinHoraire = string.Format(TextResources.Home_Horaire_OuvertJusqua, horaire.HoraireFinAprem.Value.Hours.ToString("00"), horaire.HoraireFinAprem.Value.Minutes.ToString("00"));
            }
            else if (horaire.HoraireDebutAprem.HasValue && horaire.HoraireFinAprem.HasValue && horaire.HoraireDebutAprem.Value.TotalMinutes < DateTime.Now.TimeOfDay.TotalMinutes
              && horaire.HoraireFinAprem.Value.TotalMinutes > DateTime.Now.TimeOfDay.TotalMinutes)
            {
                // Inside the afternoon slot, so the text shows the afternoon closing time.
                currentMagasinIsOpenOrWillOpenToday = true;
                currentMagasinStateText = TextResources.Home_Horaire_Ouvert;
                currentMagasinHoraire = string.Format(TextResources.Home_Horaire_OuvertJusqua, horaire.HoraireFinAprem.Value.Hours.ToString("00"), horaire.HoraireFinAprem.Value.Minutes.ToString("00"));
            }
            else if (!horaire.HoraireFinMatin.HasValue && !horaire.HoraireDebutMatin.HasValue && horaire.HoraireDebutAprem.HasValue && horaire.HoraireFinAprem.HasValue &&
              horaire.HoraireDebutAprem.Value.TotalMinutes < DateTime.Now.TimeOfDay.TotalMinutes && horaire.HoraireFinAprem.Value.TotalMinutes > DateTime.Now.TimeOfDay.TotalMinutes)
            {
                currentMagasinIsOpenOrWillOpenToday = true;
                currentMagasinStateText = TextResources.Home_Horaire_Ouvert;
                currentMagasinHoraire = string.Format(TextResources.Home_Horaire_OuvertJusqua, horaire.HoraireFinAprem.Value.Hours.ToString("00"), horaire.HoraireFinAprem.Value.Minutes.ToString("00"));
            }
            else
            {
                // After the last closing time, or with no usable times: the closing text stays,
                // the time is empty and the flag stays false.
                currentMagasinHoraire = string.Empty;
            }

            // The four values are written together only after a branch has been chosen, so they
            // always describe the same moment.
            App.AppContext.CurrentHoraireComputed = DateTime.Today;
            App.AppContext.CurrentMagasinStateText = currentMagasinStateText;
            App.AppContext.CurrentMagasinHoraire = currentMagasinHoraire;
            App.AppContext.CurrentMagasinIsOpenOrWillOpenToday = currentMagasinIsOpenOrWillOpenToday;

        }

    }
}
