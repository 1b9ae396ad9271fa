/*
 * Hooks the tab's view model refresh event whenever the binding context changes, and on iOS
 * answers each refresh by feeding the collection view's scroll handler a scroll event built from
 * its current vertical offset.
 */
using Bill.Controls.Navigation;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TombolaListView : TabContentView
    {
        TombolaListViewModel _tombolaViewModel;

        public TombolaListView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Expects the binding context to be a TombolaListViewModel.
            _tombolaViewModel = (TombolaListViewModel)BindingContext;

            // Removing before adding keeps one subscription when the same view model is bound
            // again.
            _tombolaViewModel.OnResfreshItemsource -= TombolaViewModelOnResfreshItemsource;
            _tombolaViewModel.OnResfreshItemsource += TombolaViewModelOnResfreshItemsource;
        }

        void TombolaViewModelOnResfreshItemsource(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // No real scroll happens here, so the event carries the current ScrollY.
                TombolaCollectionView.ListViewExtended_Scrolled(TombolaCollectionView, new ItemsViewScrolledEventArgs { VerticalOffset = TombolaCollectionView.ScrollY });
            }
        }
    }
}
