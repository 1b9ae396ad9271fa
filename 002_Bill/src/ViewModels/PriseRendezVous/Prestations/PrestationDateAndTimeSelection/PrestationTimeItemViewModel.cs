/*
 * Represents one selectable time slot: it keeps the exact DateTime used for booking, its hour, and
 * a label such as 14h05 for 14:05. IsSelected can only be set inside this assembly, where the
 * parent view model keeps at most one time selected.
 */
using System;
using Xamarin.Forms;

namespace Bill.ViewModels.PriseRendezVous.Prestations.PrestationDateAndTimeSelection
{
    public class PrestationTimeItemViewModel : ViewModelBase
    {
        public int Hour { get; }
        public string FormattedTime { get; }
        public DateTime Time { get; }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            internal set => SetDataBoundProperty(ref _isSelected, value);
        }

        public Command<PrestationTimeItemViewModel> SelectTimeCommand { get; }

        public PrestationTimeItemViewModel(DateTime time, Command<PrestationTimeItemViewModel> selectTimeCommand)
        {
            Time = time;
            Hour = time.Hour;
            FormattedTime = $"{time:HH}h{time:mm}";
            SelectTimeCommand = selectTimeCommand;
        }
    }
}
