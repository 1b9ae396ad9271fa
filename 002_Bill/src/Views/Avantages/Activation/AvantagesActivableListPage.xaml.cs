/*
 * Keeps a typed reference to the page's list view model and overlays an onboarding tutorial on the
 * list while that view model's IsOnboardingTutorialDisplayed flag is true. The tutorial is placed
 * at the computed Y of the first cell. The tutorial view is added to GridRoot when the flag turns
 * on and removed when it turns off. Each cell's binding-context change is routed here, and the
 * cell bound to the first item across all groups is remembered so IsFirstAvantageCellViewVisible
 * can show or hide it by opacity.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Bill.ViewModels.Avantages.Activation;
using Bill.ViewModels.Avantages.Item;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Avantages.Activation
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class AvantagesActivableListPage
  {
    private AvantagesActivableListViewModel _avantagesActivableListViewModel;
    private View _firstAvantageCellView;

    public AvantagesActivableListPage() => InitializeComponent();

    public bool IsFirstAvantageCellViewVisible
    {
      set
      {
        // Until a cell bound to the first item has reported in, setting this does nothing.
        if (_firstAvantageCellView is null)
          return;
        // Opacity is used rather than IsVisible, so the cell keeps its place in the layout.
        _firstAvantageCellView.Opacity = value ? 1 : 0;
      }
    }

    protected override void OnBindingContextChanged()
    {
      base.OnBindingContextChanged();
      _avantagesActivableListViewModel = (AvantagesActivableListViewModel) BindingContext;
    }

    protected override void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.ViewModelPropertyChanged(sender, e);
      
      if (e.PropertyName == nameof(AvantagesActivableListViewModel.IsOnboardingTutorialDisplayed))
      {
        if (_avantagesActivableListViewModel.IsOnboardingTutorialDisplayed)
        {
          var onboardingTutorialView = new OnboardingTutorialView {BindingContext = _avantagesActivableListViewModel.OnboardingTutorialViewModel};
          // The Y is read once, when the tutorial is created, so later scrolling does not move it.
          var firstCellY = GetFirstCellY();
          onboardingTutorialView.SetTutorialCellY(firstCellY);
          GridRoot.Children.Add(onboardingTutorialView);
        }
        else
        {
          // Finds the overlay by type, so no reference to the created view needs to be kept.
          var onboardingTutorialView = GridRoot.Children.OfType<OnboardingTutorialView>().FirstOrDefault();
          if (onboardingTutorialView != null)
            GridRoot.Children.Remove(onboardingTutorialView);
        }
      }
    }

    /// <summary>
    /// Example: header height 40, SectionHeaderHeight 30 and a scroll of 20 give 40 + 30 - 20 = 50.
    /// The resource must hold a boxed double for the cast to succeed.
    /// </summary>
    internal double GetFirstCellY() => this.LabelAvantagesCountHeader.HeightRequest + (double)Resources["SectionHeaderHeight"] - this.AvantagesActivableListView.ScrollY;
    
    private void AvantageActivableCellBindingContextChanged(object sender, System.EventArgs e)
    {
      var itemsSource = AvantagesActivableListView.ItemsSource as ObservableCollection<AvantagesGroupViewModel>;
      if (itemsSource is null)
        return;
      // Flattens the groups in order and takes the first item, or null when every group is empty.
      AvantagesItemViewModelBase first = itemsSource.SelectMany<AvantagesGroupViewModel, AvantagesItemViewModelBase>((System.Func<AvantagesGroupViewModel, IEnumerable<AvantagesItemViewModelBase>>) (itemsGroup => itemsGroup.ToList<AvantagesItemViewModelBase>())).OfType<AvantagesItemViewModelBase>().FirstOrDefault<AvantagesItemViewModelBase>();
      // Only the cell bound to that first item is kept; every other cell's change is ignored.
      if ((sender as View)?.BindingContext != first)
        return;
      _firstAvantageCellView = (View) sender;
    }
  }
}
