/*
 * Represents one queue ticket and derives its display state. JSON supplies the id, number, queue
 * id, people ahead, creation and done dates, and the cancellation flag; TempoDate and FileAttente
 * are JsonIgnore and must be assigned in code. TimingStatus combines people ahead, cancellation,
 * DoneDate and TempoDate, and the text, color and visibility properties all switch on it.
 */
using System;
using Xamarin.Forms;
using Bill.Business.Resources;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Bill.Models.FileAttente
{
    public class TicketFileAttente : INotifyPropertyChanged
    {
        public enum TimingStates
        {
            Later,
            Almost,
            Now,
            Passed
        }

        [JsonProperty("ID")]
        public string Id { get; set; }

        [JsonProperty("NUMERO")]
        public string Number { get; set; }

        [JsonProperty("ID_FILE")]
        public string IdFile { get; set; }

        [JsonProperty("NB_PERSONNES_DEVANT")]
        public int PeopleCount { get; set; }

        [JsonProperty("DATE_CREATION")]
        public DateTime? CreationDate { get; set; }

        [JsonProperty("DATE_PASSAGE")]
        public DateTime? DoneDate { get; set; }

        [JsonIgnore]
        public DateTime? TempoDate { get; set; }

        [JsonProperty("EST_ANNULE")]
        public bool IsCanceled { get; set; }

        [JsonIgnore]
        public RayonFileAttente FileAttente { get; set; }

        public TimingStates TimingStatus
        {
            // Above 3 people ahead is Later, 1 to 3 is Almost; at 0 or fewer the ticket is Now
            // when not canceled and DoneDate is unset or TempoDate is still in the future,
            // otherwise Passed. A null TempoDate with a set DoneDate compares false, so that
            // ticket is Passed.
            get
            {
                if (PeopleCount > 3)
                {
                    return TimingStates.Later;
                }
                else if (PeopleCount > 0)
                {
                    return TimingStates.Almost;
                }
                else if (!IsCanceled && (DoneDate == null || DoneDate != null && TempoDate > DateTime.Now))
                {
                    return TimingStates.Now;
                }
                else
                {
                    return TimingStates.Passed;
                }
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
                        return string.Format(TextResources.File_Ticket_StatutAlmost, PeopleCount == 1 ? TextResources.File_Ticket_Personne : TextResources.File_Ticket_Personnes);
                    case TimingStates.Now:
                        return TextResources.File_Ticket_Ready;
                    default:
                        // Convert.ToInt32 rounds to nearest with ties to even, and a null
                        // TotalMinutesPassed (no DoneDate) converts to 0.
                        var roundedMinutes = Convert.ToInt32(TotalMinutesPassed);
                        return string.Format(TextResources.File_Ticket_StatutPassed, roundedMinutes, roundedMinutes == 1 ? TextResources.File_Commun_Minute : TextResources.File_Commun_Minutes);
                }
            }
        }

        public Color TimingStatusColor
        {
            get
            {
                // Later and Now read colors from application resources by key, so those keys must
                // exist in Application.Current.Resources; the other two states use fixed hex
                // colors.
                switch (TimingStatus)
                {
                    case TimingStates.Later:
                        return (Color)Application.Current.Resources["TormeliaPrimaryColor"];
                    case TimingStates.Almost:
                        return Color.FromHex("#F5A623");
                    case TimingStates.Now:
                        return (Color)Application.Current.Resources["SuccessColor"];
                    default:
                        return Color.FromHex("#EE898989");
                }
            }
        }

        public string StatusText
        {
            get
            {
                // Uses the same DoneDate and TempoDate test as TimingStatus but does not check
                // IsCanceled; with people ahead, exactly 1 takes the singular noun.
                if (PeopleCount < 1)
                {
                    return DoneDate == null || DoneDate != null && TempoDate > DateTime.Now ? TextResources.File_Ticket_Ready : TextResources.File_Ticket_Passe;
                }
                else
                {
                    return PeopleCount == 1 ? TextResources.File_Ticket_Personne : TextResources.File_Ticket_Personnes;
                }
            }
        }

        public bool IsPeopleCountDisplayed
        {
            get
            {
                return TimingStatus != TimingStates.Passed;
            }
        }

        public double? TotalMinutesPassed
        {
            get
            {
                // Subtracts times of day only, ignoring the date: DoneDate at 10:05 read at 10:30
                // gives 630 - 605 = 25 minutes. The result is null when DoneDate is null.
                var nowMinutes = DateTime.Now.TimeOfDay.TotalMinutes;
                var doneDateMinutes = DoneDate?.TimeOfDay.TotalMinutes;

                return nowMinutes - doneDateMinutes;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
