/*
 * A Xamarin.Forms page lists activable advantages and controls an onboarding tutorial overlay on
 * top of that list. When the binding context changes, the page keeps it as its view model. When
 * the view model's IsOnboardingTutorialDisplayed changes, the page adds or removes the overlay in
 * GridRoot and aligns the overlay with the first cell. As cells are bound, the page keeps the cell
 * showing the first advantage so that cell's opacity can be toggled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bill.Data;
using Bill.UI.Avantages.Activation.Item;
using Bill.UI.Avantages.Item;
using Bill.UI.Home;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Avantages.Activation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvantagesActivableListPage
    {
        #region Fields
        AvantagesActivableListViewModel _avantagesActivableListViewModel;
        /// <summary>
        /// Stays null until a cell bound to the first advantage is seen, so the setter below has no
        /// effect before then.
        /// </summary>
        View _firstAvantageCellView;
        #endregion

        #region Constructors
        public AvantagesActivableListPage()
        {
            InitializeComponent();
        }
        #endregion

        #region Public methods
        public bool IsFirstAvantageCellViewVisible
        {
            set
            {
                if (_firstAvantageCellView == null)
                    return;
                // Opacity 0 hides the cell but it still takes its place in the layout.
                _firstAvantageCellView.Opacity = value ? 1 : 0;
            }
        }
        #endregion

        #region Protected methods
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A direct cast, so a binding context of any other type throws InvalidCastException.
            _avantagesActivableListViewModel = (AvantagesActivableListViewModel)BindingContext;
        }
        
        protected override void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.ViewModelPropertyChanged(sender, e);
            if (e.PropertyName == nameof(AvantagesActivableListViewModel.IsOnboardingTutorialDisplayed))
            {
                if (_avantagesActivableListViewModel.IsOnboardingTutorialDisplayed)
                {
                    var onboardingTutorialView = new OnboardingTutorialView { BindingContext = _avantagesActivableListViewModel.OnboardingTutorialViewModel };
                    // The Y position is read once, when the overlay is added, so later scrolling
                    // does not move it.
                    var cellY = GetFirstCellY();
                    onboardingTutorialView.SetTutorialCellY(cellY);
                    GridRoot.Children.Add(onboardingTutorialView);
                }
                else
                {
                    // Only the first overlay found is removed.
                    var tutorialView = GridRoot.Children.OfType<OnboardingTutorialView>().FirstOrDefault();
                    if (tutorialView != null)
                    {
                        GridRoot.Children.Remove(tutorialView);
                    }
                }
            }
        }
        #endregion

        #region Internal methods
        internal double GetFirstCellY()
        {
            // List-relative offset of the first cell, e.g. header 40 plus section header 30 minus
            // scroll 25 gives 45.
            return LabelAvantagesCountHeader.HeightRequest + (double)Resources["SectionHeaderHeight"] - AvantagesActivableListView.ScrollY;
        }
        #endregion
        #region Private methods

        void AvantageActivableCellBindingContextChanged(object sender, EventArgs e)
        {
            // Determine if sender is the first avantage
            if (!(AvantagesActivableListView.ItemsSource is System.Collections.ObjectModel.ObservableCollection<AvantagesGroupViewModel> avantagesActivableGroups))
                return;

            // Flattens every group and takes the first item of type AvantagesItemViewModelBase, or
            // null if there is none.
            var firstAvantage = avantagesActivableGroups.SelectMany(itemsGroup => itemsGroup.ToList()).OfType<AvantagesItemViewModelBase>().FirstOrDefault();

            // Compares by reference, so only the cell bound to that exact view model instance is
            // kept.
            if ((sender as View)?.BindingContext == firstAvantage)
                _firstAvantageCellView = (View)sender;
        }

        #endregion
    }
}
