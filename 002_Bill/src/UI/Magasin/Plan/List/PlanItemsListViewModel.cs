/*
 * Holds a list of plan markers and opens the plan page modally when one is picked, either by
 * setting SelectedRepere from a list binding or through GoToPlanCommand. Both routes reach
 * GoToPlan, which reuses one lazily created PlanViewModel, replaces its parameters with the
 * marker's title and landscape coordinates, then clears the selection.
 */
using GalaSoft.MvvmLight.Command;
using Bill.Models.Magasin.Plan;
using Bill.Services;
using Bill.Services.Statistics;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Bill.UI.Magasin.Plan.List
{
    public class PlanItemsListViewModel : PageViewModelBase
    {
        PlanViewModel _planViewModel;
        PlanRepere _selectedRepere;
        List<PlanRepere> _itemsList;

        public List<PlanRepere> ItemsList
        {
            get => _itemsList;
            set => SetDataBoundProperty(ref _itemsList, value);
        }

        public PlanRepere SelectedRepere
        {
            get => _selectedRepere;
            set
            {
                // Navigation runs only when SetDataBoundProperty reports a change and the value is
                // not null, so the reset to null in GoToPlan does not navigate again.
                if (SetDataBoundProperty(ref _selectedRepere, value) &&
                    value != null)
                    GoToPlan(value);
            }
        }

        public string Title { get; set; }

        public Command GoToPlanCommand => new Command(GoToPlan);

        public PlanItemsListViewModel() : base(StatisticsInfo.Modules.Plans, BatchProxyService.TrackView.None)
        {
        }

        void GoToPlan(object selectedRepere)
        {
            if (_planViewModel == null)
                _planViewModel = new PlanViewModel();

            // Cleared first so values from an earlier marker never linger; a null argument pushes
            // the plan with no parameters.
            _planViewModel.Parameters.Clear();
            if (selectedRepere != null)
            {
                PlanRepere selectedPlanRepere = (PlanRepere)selectedRepere;
                _planViewModel.AddParameter("repere", selectedPlanRepere.Title);
                _planViewModel.AddParameter("reperePositionX", selectedPlanRepere.Position.LandscapeX.ToString());
                _planViewModel.AddParameter("reperePositionY", selectedPlanRepere.Position.LandscapeY.ToString());
            }

            //reset SelectedRepere, so the same element can be selected again
            SelectedRepere = null;

            NavigationService.PushModal(_planViewModel, withoutParam: true, canBeDisposed: false);
        }
    }
}
