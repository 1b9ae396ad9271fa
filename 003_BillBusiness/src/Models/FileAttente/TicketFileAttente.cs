/*
 * Models one client ticket in an in-store queue and derives its display state. TimingStatus
 * classifies the ticket from the count of people ahead, the cancel flag, the pass date and the
 * locally set TempoDate. TimingStatusText, TimingStatusColor and IsPeopleCountDisplayed all branch
 * on TimingStatus, while StatusText applies its own shorter test. TempoDate and FileAttente are
 * excluded from JSON, so they stay null until code assigns them.
 */
using Bill.Business.Resources;
using Bill.Business.Services.Http;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Bill.Business.Models.FileAttente
{
    public class TicketFileAttente : GenericResponse, INotifyPropertyChanged
    {
        /// <summary>
        /// Les différent état du ticket en fonction du <see cref="PeopleCount"/>.
        /// </summary>
        public enum TimingStates
        {
            /// <summary>
            /// Le client doit attendre <see cref="PeopleCount"/> avec le ticket en main.
            /// </summary>
            Later,

            /// <summary>
            /// <see cref="PeopleCount"/> représente le nombre de personnes avant de pouvoir appeler 
            /// le client.
            /// </summary>
            Almost,

            /// <summary>
            /// Le client vient d'être appelé.
            /// </summary>
            Now,

            /// <summary>
            /// Le ticket est passé, le client ne vient plus.
            /// </summary>
            Passed
        }

        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("Numero")]
        public string Number { get; set; }

        [JsonProperty("IdFile")]
        public string IdFile { get; set; }

        [JsonProperty("NbPersonnesDevant")]
        public int PeopleCount { get; set; }

        [JsonProperty("DateCreation")]
        public DateTime? CreationDate { get; set; }

        [JsonProperty("DatePassage")]
        public DateTime? DoneDate { get; set; }

        /// <summary>
        /// Never serialized; while it is later than the current time, it keeps a ticket that
        /// already has a DoneDate in the Now state.
        /// </summary>
        [JsonIgnore]
        public DateTime? TempoDate { get; set; }

        [JsonProperty("EstAnnule")]
        public bool IsCanceled { get; set; }

        [JsonIgnore]
        public RayonFileAttente FileAttente { get; set; }

        /// <summary>
        /// More than 3 people ahead gives Later and 1 to 3 gives Almost. At 0 or below the ticket
        /// is Now unless it is canceled, provided it has no DoneDate or TempoDate is still in the
        /// future; otherwise it is Passed. Example: 0 ahead, DoneDate set and TempoDate null gives
        /// Passed, because comparing a null TempoDate yields false.
        /// </summary>
        public TimingStates TimingStatus
        {
            get
            {
                if (PeopleCount > 3)
                    return TimingStates.Later;
                else if (PeopleCount > 0)
                    return TimingStates.Almost;
                else if (!IsCanceled && (DoneDate == null || (DoneDate != null && TempoDate > DateTime.Now)))
                    return TimingStates.Now;
                else
                    return TimingStates.Passed;
            }
        }

        public string TimingStatusText
        {
            get
            {
                switch (TimingStatus)
                {
                    case TimingStates.Later:
                        return TextResources.File_Ticket_StatutLater;

                    case TimingStates.Almost:
                        var peopleText = PeopleCount == 1 ? TextResources.File_Ticket_Personne : TextResources.File_Ticket_Personnes;
                        return string.Format(TextResources.File_Ticket_StatutAlmost, peopleText);

                    case TimingStates.Now:
                        return TextResources.File_Ticket_Ready;

                    case TimingStates.Passed:
                    default:
                        // Convert.ToInt32 receives the boxed nullable, so a missing DoneDate shows
                        // 0 minutes, and fractional minutes round to the nearest integer, for
                        // example 12.4 to 12.
                        var totalMinutesPassed = Convert.ToInt32(TotalMinutesPassed);
                        var minuteText = totalMinutesPassed == 1 ? TextResources.File_Commun_Minute : TextResources.File_Commun_Minutes;
                        return string.Format(TextResources.File_Ticket_StatutPassed, totalMinutesPassed, minuteText);
                }
            }
        }

        /// <summary>
        /// Later and Now look their colors up by key in the running application's resource
        /// dictionary, so Application.Current must be set and must hold those keys; Almost and
        /// Passed use fixed hex colors.
        /// </summary>
        public Color TimingStatusColor
        {
            get
            {
                switch (TimingStatus)
                {
                    case TimingStates.Later:
                        return (Color)Xamarin.Forms.Application.Current.Resources["TormeliaPrimaryColor"];

                    case TimingStates.Almost:
                        return Color.FromHex("#F5A623");

                    case TimingStates.Now:
                        return (Color)Xamarin.Forms.Application.Current.Resources["SuccessColor"];
                    case TimingStates.Passed:
                    default:
                        return Color.FromHex("#EE898989");
                }
            }
        }

        /// <summary>
        /// Unlike TimingStatus, this ignores IsCanceled. At 0 or below, it shows the passed text
        /// only when DoneDate is set and TempoDate is not in the future (a null TempoDate counts as
        /// not in the future), and the ready text otherwise. With people ahead, it shows the
        /// singular noun for 1 and the plural otherwise.
        /// </summary>
        public string StatusText
        {
            get
            {
                if (PeopleCount < 1)
                {
                    if (DoneDate != null && (DoneDate == null || !(TempoDate > DateTime.Now)))
                        return TextResources.File_Ticket_Passe;

                    return TextResources.File_Ticket_Ready;
                }
                else
                {
                    return PeopleCount == 1 ? TextResources.File_Ticket_Personne : TextResources.File_Ticket_Personnes;
                }
            }
        }

        /// <summary>
        /// Hides the count only in the Passed state, so a canceled ticket with no one ahead hides
        /// it too.
        /// </summary>
        public bool IsPeopleCountDisplayed => TimingStatus != TimingStates.Passed;

        /// <summary>
        /// Subtracts the time of day of DoneDate from the current local time of day, with the dates
        /// themselves not compared: DoneDate at 10:15 read at 10:40 gives 25. Returns null when
        /// DoneDate is null.
        /// </summary>
        public double? TotalMinutesPassed
        {
            get
            {
                var today = DateTime.Now.TimeOfDay.TotalMinutes;
                var doneMinutes = DoneDate?.TimeOfDay.TotalMinutes;

                if (!doneMinutes.HasValue)
                    return null;

                return today - doneMinutes.Value;
            }
        }

        #region INotifyPropertyChanged
        /// <summary>
        /// Nothing here raises this event on its own; callers invoke OnPropertyChanged with the
        /// computed property names when the underlying values change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
