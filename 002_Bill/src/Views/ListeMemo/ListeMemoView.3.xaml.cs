using Bill.ViewModels.ListeMemo;
using System.Reactive;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Bill.Core.Extensions;
using static Bill.Core.LocalizationResourceManager.LocalizationResourceManager;

namespace Bill.Views.ListeMemo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListeMemoView : Bill.Controls.Navigation.ContentPageBase
    {
        public ListeMemoView()
        {
            // Turns off swipe paging on Android so horizontal gestures are not taken by page
            // navigation.
            ListeMemoViewInstance.On<Xamarin.Forms.PlatformConfiguration.Android>().SetIsSwipePagingEnabled(false);
        }

        protected override void BindingContextJustSet()
        {
            if (this.BindingContext is ListeMemoViewModel _viewModel)
            {
                MemoListeView.On<Xamarin.Forms.PlatformConfiguration.Android>().SetIsSwipeEnabled(false);
                // Copies the view model's refresh state once; later changes are not pushed from
                // here.
                MemoListeView.IsRefreshing = _viewModel.IsRefreshing;

                // Ties the view model's lifetime to this page, so it is disposed when the page is
                // disposed rather than when the binding context changes.
                Bill.Core.Extensions.DisposeOnContentPageDispose(_viewModel, this);
            }
        }
    }
}
