/*
 * Code-behind for a tombola list page: each time its binding context changes, it takes the
 * TombolaListViewModel and listens for that model's refresh event, and on iOS it answers by
 * replaying a scroll event on the collection view at its current vertical offset.
 */
using System;
using Bill.ViewModels.Jeux.Tombola.TombolaList;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TombolaListView 
    {
        private TombolaListViewModel _tombolaViewModel;

        public TombolaListView()
        {
            InitializeComponent();
        }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            
            _tombolaViewModel = (TombolaListViewModel)BindingContext;
            // Unsubscribing before subscribing keeps one handler if the same view model is
            // assigned again.
            _tombolaViewModel.OnResfreshItemsource -= TombolaViewModelOnResfreshItemsource;
            _tombolaViewModel.OnResfreshItemsource += TombolaViewModelOnResfreshItemsource;
        }

        private void TombolaViewModelOnResfreshItemsource(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                TombolaCollectionView.ListViewExtended_Scrolled(TombolaCollectionView, new ItemsViewScrolledEventArgs { VerticalOffset = TombolaCollectionView.ScrollY });
            }
        }
    }
}
