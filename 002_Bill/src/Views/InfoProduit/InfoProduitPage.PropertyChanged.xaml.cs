/*
 * Turns view-model property change notifications into updates on the page's child views: the memo
 * icon and command, the video button, the prospectus block, the coupon, the rebate bubble, the
 * product description and the re-scan view. Most updates are queued to the main thread with
 * MainThread.BeginInvokeOnMainThread. Changes to nested prospectus properties arrive as dotted
 * names such as "InfoProduitProspectus.CatalogName". For catalog cover changes, an ImageRequest's
 * result task drives a chain of continuations on the current synchronization context. The chain
 * sizes the catalog image from the loaded picture, or from defaults, and then sets the prospectus
 * visibility.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Bill.Business.Models.InfoProduit;
using Bill.Business.Services;
using Bill.Business.Utils;
using Bill.Controls.Images;
using Bill.Controls.Navigation;
using Bill.Utils;
using Bill.ViewModels.InfoProduit;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Shared;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// ReSharper disable RedundantUsingDirective
// ReSharper disable RedundantNameQualifier

// ReSharper disable once CheckNamespace
namespace Bill.Views.InfoProduit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InfoProduitPage : ContentPageBase
    {
        #region Implementation

        /// <summary>
        /// Event when some properties of the view-model changed
        /// </summary>
		protected override void ViewModelPropertyChanged(PropertyChangedEventArgs e)
        {
            // Lets the base page handle the change before the page-specific cases below.
            base.ViewModelPropertyChanged(e);

            // If BindingContext is null, the cast gives null; cases written with viewModel?. then
            // treat their flags as false.
            var page = (InfoProduitPage)GetPage();
            var viewModel = (InfoProduitViewModel)page.BindingContext;

            // Plain names match top-level view-model properties, while dotted names built from two
            // nameof parts match changes raised for nested prospectus properties.
            switch (e.PropertyName)
            {
                case nameof(InfoProduitViewModel.AddedToMemo):
                    // Unlike most cases, this runs on the calling thread; a null view model or a
                    // false flag both give the non-memo icon.
                    SetMemoIcon(viewModel?.AddedToMemo == true);
                    break;

                // -------------------------------

                // Memo button visibility
                case nameof(InfoProduitViewModel.GoToMemoCommand):
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        // The header gets the same command instance, so its memo button runs the
                        // view model's command.
                        InfoProdHeaderView.GoToMemoCommand = viewModel.GoToMemoCommand;
                    });
                    break;

                // -------------------------------

                case nameof(InfoProduitViewModel.HasVideoContent):
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        // Video width ratio and button layout are recomputed after the visibility
                        // change, inside the same queued callback.
                        VideoImage.IsVisible = viewModel.HasVideoContent;

                        InfoProdBodyView.SetVideoWidthRatio();
                        LayoutVideoButton();
                    });

                    // This runs at once on the calling thread, not in the queued callback, so it
                    // can run before the visibility update above.
                    InfoProdBodyView.LayoutCarouselIndicator();
                    break;

                // -------------------------------

                case nameof(InfoProduitViewModel.HasProspectuInfos):
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        ProductProspectusView.IsVisible = viewModel.HasProspectuInfos;
                    });
                    break;

                // -------------------------------

                case nameof(InfoProduitViewModel.HasEdealizeRebateBubble):
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        var hasEdealizeRebateBubble = viewModel.HasEdealizeRebateBubble;

                        InfoProdBodyView.VisibilityEdealizeRebateBubble(hasEdealizeRebateBubble);
                    });
                    break;
                // -------------------------------

                case nameof(InfoProduitViewModel.CatalogUrl):
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        var catalogUrl = viewModel.CatalogUrl;

                        // The coupon shows whenever the URL is non-null, so an empty string still
                        // counts as present.
                        InfoProdBodyView.VisibilityCoupon(catalogUrl != null);
                    });
                    break;

                // -------------------------------

                // Prospectus visibility impacted by images ratio
                case nameof(InfoProduitViewModel.InfoProduitProspectus) +
                        "." + nameof(InfoProduitProspectus.CatalogCoverURL):
                    var request = new ImageRequest(viewModel?.InfoProduitProspectus?.CatalogCoverURL);

                    // Three continuations on the current synchronization context: the first
                    // computes whether the cover URL is non-empty (null or "" gives false, "a.jpg"
                    // gives true); the second sets the catalog's source width and height from the
                    // image's original size when it was found, or from the view's defaults, and
                    // passes the flag on; the third applies the flag to the prospectus visibility.
                    request.ResultTask
                           .ContinueWith(
                                _ => (viewModel.InfoProduitProspectus?.CatalogCoverURL?.Length ?? 0) > 0,
                                TaskScheduler.FromCurrentSynchronizationContext()
                            )
                           .ContinueWith(
                                t =>
                                {
                                    (ProductProspectusView.Catalog.WidthSource,
                                        ProductProspectusView.Catalog.HeightSource) =
                                        request.Result?.Info.IsSizeFound == true
                                            ? ((double)request.Result.Info.OriginalWidth, (double)request.Result.Info.OriginalHeight)
                                            : ((double)ProductProspectusView.WidthSourceDefault, (double)ProductProspectusView.HeightSourceDefault);

                                    // Forwards the non-empty-URL flag from the first step
                                    // unchanged; image size does not affect visibility.
                                    return t.Result == true;
                                },
                                TaskScheduler.FromCurrentSynchronizationContext()
                            )
                           .ContinueWith(
                                t => ProductProspectusView.IsVisible = t.Result == true,
                                TaskScheduler.FromCurrentSynchronizationContext()
                            );
                    break;

                case nameof(InfoProduitViewModel.InfoProduitProspectus) +
                        "." + nameof(InfoProduitProspectus.CatalogName):
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        var catalogName = viewModel.InfoProduitProspectus?.CatalogName;

                        // The name text is set even when it is null, which clears the label.
                        ProductProspectusView.NameProspectus.Text = catalogName;

                        // For a null name, null?.Length > 0 is false, so the block hides; "Spring"
                        // (length 6) shows it.
                        ProductProspectusView.IsVisible = catalogName?.Length > 0;
                    });
                    break;

                case nameof(InfoProduitViewModel.InfoProduitProspectus):
                    // A whole new prospectus object: the name and the cover are refreshed
                    // together, with the image request started from the main thread.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        ProductProspectusView.NameProspectus.Text = viewModel.InfoProduitProspectus?.CatalogName;

                        var request = new ImageRequest(viewModel?.InfoProduitProspectus?.CatalogCoverURL);

                        request.ResultTask
                               .ContinueWith(
                                    t =>
                                    {
                                        (ProductProspectusView.Catalog.WidthSource,
                                            ProductProspectusView.Catalog.HeightSource) =
                                            request.Result?.Info.IsSizeFound == true
                                                ? ((double)request.Result.Info.OriginalWidth, (double)request.Result.Info.OriginalHeight)
                                                : ((double)ProductProspectusView.WidthSourceDefault, (double)ProductProspectusView.HeightSourceDefault);

                                        // As in the cover-only case, visibility follows the URL
                                        // alone, and the default dimensions stand in when the
                                        // image size is not found.
                                        return ((viewModel?.InfoProduitProspectus?.CatalogCoverURL?.Length ?? 0) > 0);
                                    },
                                    TaskScheduler.FromCurrentSynchronizationContext()
                                )
                               .ContinueWith(
                                    t => ProductProspectusView.IsVisible = t.Result == true,
                                    TaskScheduler.FromCurrentSynchronizationContext()
                                );
                    });
                    break;

                // -------------------------------

                // Product description visibility
                case nameof(InfoProduitViewModel.IsAddProductDescVisible):
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        // Copies the flag directly, without looking at the description text.
                        InfoProdBodyView.IsAddProductDescVisible = viewModel.IsAddProductDescVisible;
                    });
                    break;

                case nameof(InfoProduitViewModel.IsAddProductDescVisible) +
                        "." + nameof(InfoProduitProspectus.AddProductDesc):
                case nameof(InfoProduitViewModel.InfoProduitProspectus) +
                        "." + nameof(InfoProduitProspectus.AddProductDesc):
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        // Both dotted names take this path: the text and visibility come from the
                        // prospectus's AddProductDesc, not from IsAddProductDescVisible.
                        InfoProdBodyView.AddProductDescText.Text = viewModel.InfoProduitProspectus?.AddProductDesc;

                        // A null or empty description hides the block; any non-empty text shows
                        // it.
                        InfoProdBodyView.IsAddProductDescVisible = viewModel.InfoProduitProspectus?.AddProductDesc?.Length > 0;
                    });
                    break;

                // -------------------------------

                // Scan page visibility
                case nameof(InfoProduitViewModel.HasScanButton):
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        // A null view model or a false flag hides the re-scan view.
                        InfoProdReScanView.IsVisible = viewModel?.HasScanButton == true;
                    });
                    break;

                case nameof(InfoProduitViewModel.ReScanCommand):
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        // A null view model passes a null command, leaving the re-scan view
                        // without an action.
                        InfoProdReScanView.ReScanCommand = viewModel?.ReScanCommand;
                    });
                    break;
            }
        }

        #endregion
	}
}
