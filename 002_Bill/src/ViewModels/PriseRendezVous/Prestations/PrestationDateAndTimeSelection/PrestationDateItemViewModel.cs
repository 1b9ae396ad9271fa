/*
 * Represents one selectable date in the picker: its display text, the server's time info text and
 * one time item per available time, all sharing the parent's select command. An empty time list
 * sets HasTimeAvailable to false and leaves TimeChoiceList null, which is why the parent
 * substitutes an empty list when walking the times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bill.Business.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.ViewModels.PriseRendezVous.Prestations.PrestationDateAndTimeSelection
{
    public class PrestationDateItemViewModel : ViewModelBase
    {
        public string FormattedDate { get; }
        public string TimeInfo { get; }
        public List<PrestationTimeItemViewModel> TimeChoiceList { get; }
        
        private bool _hasTimeAvailable;
        public bool HasTimeAvailable
        {
            get => _hasTimeAvailable;
            set => SetDataBoundProperty(ref _hasTimeAvailable, value);
        }

        public PrestationDateItemViewModel(
            DateTime date,
            string timeInfo,
            List<DateTime> timeList,
            Command<PrestationTimeItemViewModel> selectTimeCommand)
        {
            FormattedDate = date.ToWithNavigationDate();
            TimeInfo = timeInfo;
            // timeList must not be null; the parent passes an empty list when the response has
            // none.
            if (timeList.Any())
            {
                HasTimeAvailable = true;
                TimeChoiceList = timeList.Select(x => new PrestationTimeItemViewModel(x, selectTimeCommand)).ToList();
            }
            else
            {
                HasTimeAvailable = false;
            }
        }
    }
}
