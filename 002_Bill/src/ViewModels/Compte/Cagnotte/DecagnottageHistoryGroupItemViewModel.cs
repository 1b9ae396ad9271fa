/*
 * Builds one section of the kitty history. Each group is itself a list of movement rows, so it
 * serves both as a section, through its dates, and as the rows under it. The constructor turns
 * server movement responses into row view models. The nested row type formats a date and a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bill.Business.Models.Compte.Cagnotte;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;

namespace Bill.ViewModels.Compte.Cagnotte
{
    /// <summary>
    /// Validité des dates 
    /// </summary>
    public class DecagnottageHistoryGroupItemViewModel : List<DecagnottageHistoryGroupItemViewModel.DecagnottageHistoryOperationMoveItemViewModel>
    {
        public DateTime StartDate { get; }
        public DateTime EndDate { get; }

        /// <summary>
        /// Formatter la date
        /// </summary>
        public string FormattedDateRange
        {
            get
            {
                // Only the Month numbers are compared: for 3 to 28 March the start shows as "3",
                // while for 28 February to 5 March it is a full formatted date.
                var start = StartDate.Month == EndDate.Month
                    ? StartDate.Day.ToString()
                    : StartDate.ToFormattedDate();

                return string.Format(TextResources.Avantages_Historique_TitreSection, start, EndDate.ToFormattedDate());
            }
        }

        /// <summary>
        /// Constructeur de l'historique de cagnotte 
        /// </summary>
        /// <param name="startDate">Date du début</param>
        /// <param name="endDate">Date de fin</param>
        /// <param name="movementResponseList">Liste des opérations</param>
        public DecagnottageHistoryGroupItemViewModel(DateTime startDate, DateTime endDate, List<DecagnottageHistoryOperationMoveResponse> movementResponseList)
        {
            StartDate = startDate;
            EndDate = endDate;
            
            // A null or empty list still yields one empty row, so every group holds at least one
            // item; that row has HasValue false and null texts.
            if (movementResponseList is null || !movementResponseList.Any())
            {
                Add(new DecagnottageHistoryOperationMoveItemViewModel());
            }
            else
            {
                AddRange(movementResponseList.Select(movementResponse => new DecagnottageHistoryOperationMoveItemViewModel(movementResponse)));
            }
        }

        public class DecagnottageHistoryOperationMoveItemViewModel : ViewModelBase
        {
            public string FormattedDate { get; }
            public bool HasValue { get; }
            public string Value { get; }

            public DecagnottageHistoryOperationMoveItemViewModel()
            {
            }

            public DecagnottageHistoryOperationMoveItemViewModel(DecagnottageHistoryOperationMoveResponse decagnottageHistoryOperationMoveResponse)
            {
                FormattedDate = decagnottageHistoryOperationMoveResponse.Date.ToFormattedLongDate();
                Value = decagnottageHistoryOperationMoveResponse.Value;
                // HasValue is false whenever the response carries no value string.
                HasValue = Value != null;
            }
        }
    }
}
