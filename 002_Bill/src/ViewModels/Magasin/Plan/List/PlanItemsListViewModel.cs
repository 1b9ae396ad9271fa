/*
 * Lists the landmarks of one plan category and opens the plan modal for the chosen one, passing
 * its title and landscape position as parameters. Picking goes through the SelectedRepere setter,
 * which resets itself afterwards. The command opens the plan with whatever argument it is given.
 */
using System.Collections.Generic;
using Bill.Business.Models.Magasin.Plan;
using static Bill.Business.Services.BatchProxyService;
using Bill.Business.Services.Statistics;
using Xamarin.Forms;

namespace Bill.ViewModels.Magasin.Plan.List
{
    public class PlanItemsListViewModel : PageViewModelBase
    {
        public List<PlanRepere> ItemsList
        {
            get { return _itemsList; }
            set { SetDataBoundProperty(ref _itemsList, value); }
        }

        public PlanRepere SelectedRepere
        {
            get => _selectedRepere;
            set
            {
                if (SetDataBoundProperty(ref _selectedRepere, value) && value != null)
                {
                    // Resetting SelectedRepere inside GoToPlan re-enters here with null and does
                    // nothing.
                    GoToPlan(value);
                }
            }
        }

        public string Title { get; set; }
        public Command GoToPlanCommand => new Command(GoToPlan);

        public PlanItemsListViewModel() : base(StatisticsInfo.Modules.Plans)
        {
        }

        private void GoToPlan(object selectedRepere)
        {
            if (_planViewModel == null)
            {
                _planViewModel = new PlanViewModel();
            }
            // Cleared first, so an earlier landmark's parameters are not carried into this push.
            _planViewModel.Parameters.Clear();

            if (selectedRepere != null)
            {
                // The command argument must be a PlanRepere or the cast throws; null opens the
                // plan with no landmark.
                var repere = (PlanRepere)selectedRepere;

                _planViewModel.AddParameter("repere", repere.Title);
                // Coordinates are passed as text, using ToString with the current culture.
                _planViewModel.AddParameter("reperePositionX", repere.Position.LandscapeX.ToString());
                _planViewModel.AddParameter("reperePositionY", repere.Position.LandscapeY.ToString());
            }

            SelectedRepere = null;

            NavigationService.PushModal(_planViewModel, true);
        }

        /// <summary>
        /// Each list instance has its own plan model, created on first use.
        /// </summary>
        private PlanViewModel _planViewModel;
        private PlanRepere _selectedRepere;
        private List<PlanRepere> _itemsList;
    }
}
