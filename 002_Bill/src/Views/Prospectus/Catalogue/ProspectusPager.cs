/*
 * Shows catalogue pages one at a time in a three-slot carousel, with the previous and next pages
 * parked one view width to the left and right of the current one. Page images come from a
 * ProspectusManager taken from the binding context. Downloads that finish later come back through
 * PageDownloaded, which puts the image into whichever slot holds that page. Gestures swipe between
 * pages at zoom 1, and pan, pinch or double-tap zoom the current page otherwise. A swipe rotates
 * the _order array and then changes CurrentPageIndex, whose property change reloads the slots. A
 * tap is mapped to page-relative coordinates to find a product and open its detail screen.
 */
using Bill.Business.Models.Prospectus.Catalogue;
using Bill.Business.Services;
using Bill.Business.Utils.Helpers;
using Bill.Controls.Containers;
using Bill.Controls.Images;
using Bill.ViewModels;
using Bill.ViewModels.InfoProduit;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

using Bill.Business.Utils.Extensions;
using Bill.Business.Core;
using FFImageLoading.Cache;
using Bill.Services;


namespace Bill.Views.Prospectus.Catalogue
{
	/// <summary>
	/// Every child is put in row 0, so the three page containers, the product highlight and the
	/// gesture overlay share one cell, and later children are drawn on top.
	/// </summary>
	public class ProspectusPager : Grid, IPageListener, IGestureOverlayListener, IDisposable
	{
		public static readonly BindableProperty ProspectusProperty =
			BindableProperty.Create("Prospectus", typeof(ProspectusModel), typeof(ProspectusPager), null, BindingMode.OneWay);
		/// <summary>
		/// The default of -1 means no page is shown; OnPropertyChanged clears an image and loads
		/// nothing for it.
		/// </summary>
		public static readonly BindableProperty CurrentPageIndexProperty =
			BindableProperty.Create("CurrentPageIndex", typeof(int), typeof(ProspectusPager), -1, BindingMode.TwoWay);
		public static readonly BindableProperty OnDisappearingProperty =
			BindableProperty.Create("OnDisappearing", typeof(bool), typeof(ProspectusPager), false, BindingMode.OneWay);

		/// <summary>
		/// One slot each for the previous, current and next page.
		/// </summary>
		private const int RenderedImagesCount = 3;

		/// <summary>
		/// Upper zoom limit: a double tap jumps straight to it, and a pinch that ends beyond it
		/// snaps back to it.
		/// </summary>
		private const double MaxZoomFactor = 3.0f;

		private const int ScaleAnimationDuration = 200;

		private const int TranslateAnimationDuration = 200;

		/// <summary>
		/// Maps each container to the page it currently shows, or null before its first load;
		/// PageDownloaded searches the values by page Number to find the container for a fresh
		/// image.
		/// </summary>
		private readonly ConcurrentDictionary<View, ProspectusPage> _imageControlPageAssociations =
			new ConcurrentDictionary<View, ProspectusPage>();
		/// <summary>
		/// White rectangle that is sized over a tapped product and flashed briefly.
		/// </summary>
		private View _productOverlay;

		private View[] _pagesViews = new View[RenderedImagesCount];
		/// <summary>
		/// Maps logical positions (0 previous, 1 current, 2 next) to indexes in _pagesViews, so a
		/// swipe rotates this array instead of moving views; after DisplayNextPage, {0,1,2} becomes
		/// {1,2,0}.
		/// </summary>
		private readonly int[] _order = { 0, 1, 2 };

		/// <summary>
		/// Size last allocated to the pager; _width is also the horizontal distance between
		/// neighbouring slots.
		/// </summary>
		private double _width, _height;
		/// <summary>
		/// Page size fitted inside the pager by OnSizeAllocated; both stay 0 until a Prospectus is
		/// set and a size is allocated.
		/// </summary>
		private double _imageWidth, _imageHeight;
		/// <summary>
		/// Committed zoom. During a pinch the live scale is only in _imageScale until Completed
		/// copies it here.
		/// </summary>
		private double _zoom = 1f;

        private ProspectusManager _prospectusManager;

		/// <summary>
		/// Gesture anchors: _startTX/_startTY hold either the translation at pan start or the pinch
		/// focal point's offset from the centre, and _dX/_dY hold the translation when a pinch
		/// starts.
		/// </summary>
		private double _startTX, _startTY, _dX, _dY;

		private bool _showingDetails = false;

		/// <summary>
		/// The WebImage that last received a source, which is not necessarily the current page;
		/// OnSizeAllocated resizes it.
		/// </summary>
		private WebImage _currentImageInstance;

		#region Properties
		public ProspectusModel Prospectus
		{
			get
			{
				return (ProspectusModel)GetValue(ProspectusProperty);
			}
			set
			{
				SetValue(ProspectusProperty, value);
			}
		}

		public int CurrentPageIndex
		{
			get
			{
				return (int)GetValue(CurrentPageIndexProperty);
			}
			set
			{
				SetValue(CurrentPageIndexProperty, value);
			}
		}

		public bool OnDisappearing
		{
			get
			{
				return (bool)GetValue(OnDisappearingProperty);
			}
			set
			{
				SetValue(OnDisappearingProperty, value);
			}
		}

		/// <summary>
		/// This property and the two below act only on the current slot, _pagesViews[_order[1]].
		/// </summary>
		private double _imageTranslationX
		{
			get
			{
				return _pagesViews[_order[1]].TranslationX;
			}
			set
			{
				_pagesViews[_order[1]].TranslationX = value;
			}
		}

		private double _imageTranslationY
		{
			get
			{
				return _pagesViews[_order[1]].TranslationY;
			}
			set
			{
				_pagesViews[_order[1]].TranslationY = value;
			}
		}

		private double _imageScale
		{
			get
			{
				return _pagesViews[_order[1]].Scale;
			}
			set
			{
				_pagesViews[_order[1]].Scale = value;
			}
		}
		#endregion

		#region Constructor
		public ProspectusPager()
		{
			for (var i = 0; i < RenderedImagesCount; ++i)
			{
				var containerView = new ShadowContainer
				{
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center,
					Margin = new Thickness(15),
					Content = new WebImage
					{
						FadeAnimationEnabled = false,
						StyleId = $"Image {i}",
						CacheType = CacheType.None,
						Source = "placeholder_chargement_catalogue",
						LoadingPlaceholder = null
					}
				};

				// The container is registered with no page, so PageDownloaded's lookup skips it
				// until a page is assigned.
				_imageControlPageAssociations.TryAdd(containerView, null);

				_pagesViews[i] = containerView;
				SetRow(containerView, 0);
				Children.Add(containerView);
			}

			// Clipping hides the neighbouring pages placed at plus or minus _width.
			IsClippedToBounds = true;

			_productOverlay = new ContentView()
			{
				BackgroundColor = Color.White,
				WidthRequest = 1,
				HeightRequest = 1,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start,
			};
			SetRow(_productOverlay, 0);
			Children.Add(_productOverlay);

			// Starts invisible; OnTapEvent fades it in and out over a product.
			_productOverlay.Opacity = 0;

			// Added last so it lies above every page and receives the touches, which it reports
			// back through IGestureOverlayListener.
			var gestureOverlay = new GestureOverlay(this);
			SetRow(gestureOverlay, 0);
			Children.Add(gestureOverlay);
		}
		#endregion

		#region IPageListener implementation
		/// <summary>
		/// Called by the prospectus when a page image has been downloaded; non-HD images also
		/// become the page thumbnail.
		/// </summary>
		public void PageDownloaded(int pageIndex, string image, bool hd)
		{
			if (Prospectus is null)
				return;

			if (pageIndex < Prospectus.Pages.Length)
			{
				if (!hd)
					Prospectus.Pages[pageIndex].Thumbnail = image;

				var prospectusPage = Prospectus.Pages[pageIndex];

				// A page already at high quality keeps its image, so a later lower-quality arrival
				// cannot replace it.
				if (prospectusPage.CurrentImageQuality == ProspectusManager.ImageQuality.High)
					return;

				prospectusPage.Image = image;

				// Only a slot currently associated with this page number is updated, with a fade;
				// otherwise the path stays in Image for a later load.
				ThreadHelper.InvokeOnUIThread(() =>
				{
					try
					{
						var associatedPageImage = _imageControlPageAssociations
							.Where(association => association.Value != null && association.Value.Number == prospectusPage.Number).ToList();

						if (associatedPageImage.Any())
						{
							var imageView = associatedPageImage.First().Key;
							SetImageSource(imageView, image, true);
						}
					}
					catch (Exception e)
					{
						// The failure is logged and reported with the page number, prospectus key
						// and image path.
						Logger.WriteLog($"An error occured on ProspectusPager: {e}");

						var trackedProperties = new Dictionary<string, string>
						{
							{ "Current Page", prospectusPage.Number.ToString() },
							{ "Prospectus Id", Prospectus.UniqueKey },
							{ "Image Source", image }
						};
						TrackErrorService.SendError("ProspectusPager", e, trackedProperties);
					}
				}, false);
			}
		}
		#endregion

		#region Override methods
		/// <summary>
		/// Fits the page inside the pager while keeping PageRatio: for 400x800 with ratio 0.75, 0.5
		/// &lt; 0.75 gives a 400x533.3 page; for 1200x800, 1.5 &gt; 0.75 gives 600x800.
		/// </summary>
		protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (Prospectus is null)
            {
                return;
            }

            _height = height;
			// Only a width change triggers the fit; a height-only change updates _height but keeps
			// the old image size.
			if (width != _width)
			{
				_width = width;

                if (_width/_height > Prospectus.PageRatio)
                {
                    _imageHeight = _height;
                    _imageWidth = _height * Prospectus.PageRatio;
                }
                else
                {
                    _imageWidth = _width;
                    _imageHeight = _width / Prospectus.PageRatio;
                }

                if (_currentImageInstance != null)
                {
                    _currentImageInstance.WidthRequest = _imageWidth;
                    _currentImageInstance.HeightRequest = _imageHeight;
                }

				// Places the slots again, because the neighbours' offsets depend on the new width.
				TranslateImagesTo(0);
			}
		}

        protected override void OnPropertyChanged(string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);

			//Initialize image listener
			if (propertyName == nameof(Prospectus))
				Prospectus.SetPageListener(this);

			//Display current page
			if (propertyName == nameof(CurrentPageIndex))
			{
				// Uses array index 1 of _pagesViews directly rather than _order[1].
				if (CurrentPageIndex == -1 && _pagesViews.Length > 1)
				{
					if (((_pagesViews[1] as ShadowContainer)?.Content as WebImage) is WebImage prospectusImage)
						prospectusImage.Source = null;

					return;
				}

				// Loading runs on a worker thread, and every view change it makes is posted back
				// through ThreadHelper.
				Task.Run(LoadCurrentProspectusPages).ConfigureAwait(false);
			}

			//Update image zoom
			if (propertyName == nameof(IsVisible))
			{
				// A visibility change resets zoom to 1 with animation and clamps the translation
				// to the new bounds.
				_zoom = 1f;
				ScaleImageToZoom();
				TranslateImageIfNeeded();
			}
		}
		#endregion

		#region Load images
		/// <summary>
		/// Makes every slot visible and then loads the current page into _order[1]. The neighbours
		/// go into _order[0] and _order[2], or those slots are hidden at the first or last page.
		/// </summary>
		private void LoadCurrentProspectusPages()
		{
			// The array is copied now, so the posted lambda works on these views.
			var views = _pagesViews.ToList();
			ThreadHelper.InvokeOnUIThread(() => views.ForEach(image => image.Opacity = 1), false);

			// Each page loads in its own task, so the three loads run concurrently and can finish
			// in any order.
			Task.Run(() => LoadProspectusPageAsync(_order[1], CurrentPageIndex, isCurrentPage: true));

			if (CurrentPageIndex > 0)
				Task.Run(() => LoadProspectusPageAsync(_order[0], CurrentPageIndex - 1, isCurrentPage: false));
			else
			{
				var previousView = _pagesViews[_order[0]];
				ThreadHelper.InvokeOnUIThread(() => previousView.Opacity = 0, false);
			}

			if (CurrentPageIndex < Prospectus.Pages.Length - 1)
				Task.Run(() => LoadProspectusPageAsync(_order[2], CurrentPageIndex + 1, isCurrentPage: false));
			else
			{
				var nextView = _pagesViews[_order[2]];
				ThreadHelper.InvokeOnUIThread(() => nextView.Opacity = 0, false);
			}

			// Requests CurrentPageIndex + 10 at low priority when that is within the page count:
			// with 25 pages, index 15 is requested and index 16 is not. On the first call the
			// manager may still be unset and the request is skipped.
			if (CurrentPageIndex + 10 <= Prospectus.Pages.Length && _prospectusManager != null)
				_prospectusManager.AddNotPriorityRequestAsync(Prospectus, CurrentPageIndex + 10).FireAndForget();
		}

		private async Task LoadProspectusPageAsync(int imageIndex, int pageIndex, bool isCurrentPage)
		{
			if (_prospectusManager == null)
			{
				// The binding context must be a ProspectusReaderViewModel, or the cast throws.
				_prospectusManager = ((Bill.ViewModels.Prospectus.Catalogue.ProspectusReaderViewModel)BindingContext).ProspectusManager;

				if (_prospectusManager == null)
					return;
			}

			if (Prospectus.Pages[pageIndex] != null)
			{
				var imageContainer = _pagesViews[imageIndex];

				// A recycled neighbour slot shows the placeholder first, so it never briefly shows
				// its previous page.
				if (!isCurrentPage)
				{
					ThreadHelper.InvokeOnUIThread(() =>
					{
						((WebImage)((ShadowContainer)imageContainer).Content).Source
							= "placeholder_chargement_catalogue";
					}, false);
				}

				var prospectusPage = Prospectus.Pages[pageIndex];

				// The association is set before any await, so a PageDownloaded arriving during the
				// download finds this slot.
				_imageControlPageAssociations[imageContainer] = prospectusPage;

				// The cache lookup is skipped only when a high-quality image path is already
				// known.
				if (string.IsNullOrEmpty(prospectusPage.Image) ||
				    prospectusPage.CurrentImageQuality != ProspectusManager.ImageQuality.High)
				{
					// The manager works with 1-based page numbers while pageIndex is 0-based.
					var pageNumber = pageIndex + 1;
					var prospectusPageResult = await _prospectusManager.GetBestProspectusPageQuality(Prospectus, pageNumber);

					// Nothing is stored yet: the current page queues medium and then high quality,
					// and a neighbour queues only medium. The image arrives later through
					// PageDownloaded.
					if (prospectusPageResult == null)
					{
						if (isCurrentPage)
						{
							await _prospectusManager.EnqueueDownloadAsync(
								Prospectus,
								pageNumber,
								ProspectusManager.ImageQuality.Medium,
								ProspectusManager.ImageQuality.High);
						}
						else
						{
							await _prospectusManager.EnqueueDownloadAsync(
							  Prospectus,
							  pageNumber,
							  ProspectusManager.ImageQuality.Medium);
						}
						return;
					}

					prospectusPage.Image = prospectusPageResult.ImagePath;

					// A medium current page is shown at once while high quality is queued; the
					// high-quality image replaces it through PageDownloaded.
					if (isCurrentPage && prospectusPageResult.ImageQuality == ProspectusManager.ImageQuality.Medium)
					{
						SetImageSource(imageContainer, prospectusPage.Image);
						await _prospectusManager.EnqueueDownloadAsync(Prospectus, pageNumber, ProspectusManager.ImageQuality.High);
						return;
					}
				}

				SetImageSource(imageContainer, prospectusPage.Image);
			}
		}

		/// <summary>
		/// Posts sizing and source to the UI thread; the size is applied only once OnSizeAllocated
		/// has computed it.
		/// </summary>
		private void SetImageSource(View imageContainer, string image, bool fadeAnimation = false)
		{
			ThreadHelper.InvokeOnUIThread(() =>
			{
				_currentImageInstance = (WebImage)((ShadowContainer)imageContainer).Content;
				if (_imageWidth > 0 && _imageHeight > 0)
				{
					_currentImageInstance.WidthRequest = _imageWidth;
					_currentImageInstance.HeightRequest = _imageHeight;
				}
				
				_currentImageInstance.DownsampleToViewSize = true;
				_currentImageInstance.FadeAnimationEnabled = fadeAnimation;
				_currentImageInstance.Source = image;
			}, false);
		}
		#endregion

		#region Handle Gesture Logic
		private void ScaleImageToZoom()
		{
			if (Prospectus is null)
				return;

			_pagesViews[_order[1]].ScaleTo(_zoom, ScaleAnimationDuration, Easing.CubicOut);
		}

		/// <summary>
		/// Clamps the translation so a zoomed page cannot move past its own edges: with a 400-wide
		/// view and page at zoom 3, (1200 - 400) / 2 limits tx to plus or minus 400. A page no
		/// larger than the view is forced back to 0. It animates only if clamping changed
		/// something.
		/// </summary>
		private void TranslateImageIfNeeded()
		{
			if (Prospectus is null)
				return;

			double halfWidthDiff = Math.Max(0, (_zoom * _imageWidth - _width) / 2),
				halfHeightDiff = Math.Max(0, (_zoom * _imageHeight - _height) / 2);

			var tx = Math.Min(halfWidthDiff, Math.Max(-halfWidthDiff, _imageTranslationX));
			var ty = Math.Min(halfHeightDiff, Math.Max(-halfHeightDiff, _imageTranslationY));
			if (tx != _imageTranslationX || ty != _imageTranslationY)
				TranslateImageTo(tx, ty);
		}

		private void TranslateImageTo(double x, double y)
		{
			if (Prospectus is null)
				return;

			_pagesViews[_order[1]].TranslateTo(x, y, TranslateAnimationDuration, Easing.CubicOut);
		}

		/// <summary>
		/// Places previous, current and next at x - width, x and x + width; with x = -_width the
		/// next page ends at 0, fully on screen. actionOnFinished runs after all three animations,
		/// or immediately when not animated.
		/// </summary>
		private void TranslateImagesTo(double imageTranslationX, bool animated = false, Action actionOnFinished = null)
		{
			if (Prospectus is null)
				return;

			ThreadHelper.InvokeOnUIThread(() =>
			{
				if (_pagesViews[_order[0]] is null ||
					_pagesViews[_order[1]] is null ||
					_pagesViews[_order[2]] is null)
				{
					return;
				}

				var previousImageView = _pagesViews[_order[0]];
				var currentImageView = _pagesViews[_order[1]];
				var nextImageView = _pagesViews[_order[2]];

				var previousImageTranslationX = imageTranslationX - _width;
				var nextImageTranslationX = imageTranslationX + _width;

				if (animated)
				{
					var easing = Easing.CubicOut;
					var tasks = new Task<bool>[]
					{
				previousImageView.TranslateTo(previousImageTranslationX, 0, TranslateAnimationDuration, easing),
				currentImageView.TranslateTo(imageTranslationX, 0, TranslateAnimationDuration, easing),
				nextImageView.TranslateTo(nextImageTranslationX, 0, TranslateAnimationDuration, easing)
					};

					Task.WhenAll(tasks).ContinueWith(task =>
					{
						actionOnFinished?.Invoke();
					});
				}
				else
				{
					previousImageView.TranslationX = previousImageTranslationX;
					currentImageView.TranslationX = imageTranslationX;
					nextImageView.TranslationX = nextImageTranslationX;

					actionOnFinished?.Invoke();
				}
			}, false);
		}

		/// <summary>
		/// After the slide, rotating _order makes the view already on screen the current one.
		/// Incrementing CurrentPageIndex then reloads the neighbours through OnPropertyChanged.
		/// </summary>
		private void DisplayNextPage()
		{
			if (Prospectus is null)
				return;

			TranslateImagesTo(-_width, true, () =>
			{
				var tempPageIndex = _order[0];
				_order[0] = _order[1];
				_order[1] = _order[2];
				_order[2] = tempPageIndex;

				CurrentPageIndex++;
			});
		}

		/// <summary>
		/// Mirror of DisplayNextPage: _order rotates right and the index decreases.
		/// </summary>
		private void DisplayPreviousPage()
		{
			if (Prospectus is null)
				return;

			TranslateImagesTo(_width, true, () =>
			{
				var tempPageIndex = _order[2];
				_order[2] = _order[1];
				_order[1] = _order[0];
				_order[0] = tempPageIndex;

				CurrentPageIndex--;
			});
		}
		#endregion

		#region IGestureOverlayListener implementation
		/// <summary>
		/// i and j are the page's top-left corner on screen, because the page is centred and scaled
		/// about its centre. With a 400x800 view, a 400x533.3 page, zoom 1 and no translation, j =
		/// 133.3 and a tap at (200, 400) gives (0.5, 0.5).
		/// </summary>
		public void OnTapEvent(GestureOverlayTapEvent e)
		{
			if (Prospectus?.Pages == null || CurrentPageIndex < 0)
				return;

			var imageWidth = _imageWidth * _zoom;
			var imageHeight = _imageHeight * _zoom;

			var i = (_width - imageWidth) / 2 + _imageTranslationX;
			var j = (_height - imageHeight) / 2 + _imageTranslationY;
			var point = new Point((e.X - i) / imageWidth, (e.Y - j) / imageHeight);

			var product = Prospectus.Pages.Length > CurrentPageIndex
							? Prospectus.Pages[CurrentPageIndex].ProduitAt(point)
							: null;

			if (product == null)
			{
				Logger.WriteLog("No product at point: " + point);
				return;
			}

			if (_showingDetails)
				return;

			_showingDetails = true;

			Logger.WriteLog("Product with ID=" + product.Id + " found at point: " + point);

			// The product rectangle is in page fractions and is converted back to screen units
			// with the same origin; it flashes to 0.8 opacity and then fades out over a second.
			_productOverlay.TranslationX = product.Rect.Left * imageWidth + i;
			_productOverlay.TranslationY = product.Rect.Top * imageHeight + j;
			_productOverlay.WidthRequest = product.Rect.Width * imageWidth;
			_productOverlay.HeightRequest = product.Rect.Height * imageHeight;
			_productOverlay.FadeTo(0.8, 50);
			_productOverlay.FadeTo(0, 1000);

			var detailViewModel = new InfoProduitViewModel()
			{
				HasBackButton = true,
				HasScanButton = false
			};
			// The detail screen receives the origin screen and the product id as parameters.
			detailViewModel.AddParameter("ecranorigine",
				Bill.Business.Models.InfoProduit.InfoProduitTagOrigin.Prospectus.ToString());
			detailViewModel.AddParameter("promotionproduitid", product.Id.ToString());

			DependencyService.Get<NavigationService>().Push(detailViewModel, false);
			_showingDetails = false;
		}

		/// <summary>
		/// Above zoom 1.5 a double tap resets to 1 and recentres. Otherwise it jumps to
		/// MaxZoomFactor, keeping the tapped point in place: on a 400-wide view at zoom 1, tapping
		/// x = 300 gives startTX = -100, factor 3 and tx = 2 * -100 = -200, so the point stays at x
		/// = 300.
		/// </summary>
		public void OnDoubleTapEvent(GestureOverlayTapEvent e)
		{
			if (Prospectus is null)
				return;

			var zoomFactor = _zoom;

			var dx = _imageTranslationX;
			var dy = _imageTranslationY;
			var startTX = _width / 2 - e.X;
			var startTY = _height / 2 - e.Y;

			if (_zoom > 1.5)
			{
				_zoom = 1;
				dx = dy = startTX = startTY = 0;
				zoomFactor = 1;
			}
			else
			{
				zoomFactor = MaxZoomFactor / _zoom;
				_zoom = MaxZoomFactor;
			}

			_startTX = startTX;
			_startTY = startTY;
			_dX = dx;
			_dY = dy;

			ScaleImageToZoom();
			TranslateImageTo((zoomFactor - 1) * startTX + dx * zoomFactor,
				(zoomFactor - 1) * startTY + dy * zoomFactor);
		}

		/// <summary>
		/// At zoom 1 a pan drags all three slots, and the drag is damped by 2.5 past the first or
		/// last page (100 px moves 40). When zoomed, it moves only the current page and clamps on
		/// release.
		/// </summary>
		public void OnPanEvent(GestureOverlayPanEvent e)
		{
			if (Prospectus is null)
				return;

			// This is an exact comparison: resets set _zoom to exactly 1, but a pinch ending at,
			// for example, 1.02 stores that value and leaves panning in zoomed mode.
			if (_zoom == 1)
			{
				switch (e.Status)
				{
					case GestureStatus.Running:
						if (Prospectus.Pages == null)
							return;

						if ((e.TotalX < 0 && CurrentPageIndex == Prospectus.Pages.Length - 1) ||
							(e.TotalX > 0 && CurrentPageIndex == 0)) //Outback
							TranslateImagesTo(e.TotalX / 2.5);
						else
							TranslateImagesTo(e.TotalX);
						break;
					case GestureStatus.Completed:
					case GestureStatus.Canceled:

						if (_pagesViews?[_order[1]] == null || Prospectus.Pages == null)
							return;

						// Release turns the page when the current page has moved more than half
						// the width in that direction or the overlay reports a swipe; otherwise it
						// slides back to 0.
						if (CurrentPageIndex > 0)
						{
							if (_pagesViews[_order[1]].TranslationX > _width / 2 || e.IsRightSwipe)
							{
								DisplayPreviousPage();
								return;
							}
						}
						if (CurrentPageIndex < Prospectus.Pages.Length - 1)
						{
							if (_pagesViews[_order[1]].TranslationX < _width / -2 || e.IsLeftSwipe)
							{
								DisplayNextPage();
								return;
							}
						}

						TranslateImagesTo(0, true);
						break;
				}
			}
			else
			{
				switch (e.Status)
				{
					case GestureStatus.Started:
						_startTX = _imageTranslationX;
						_startTY = _imageTranslationY;
						break;
					case GestureStatus.Running:
						_imageTranslationX = _startTX + e.TotalX;
						_imageTranslationY = _startTY + e.TotalY;
						break;
					case GestureStatus.Completed:
					case GestureStatus.Canceled:
						TranslateImageIfNeeded();
						break;
				}
			}
		}

		/// <summary>
		/// Running scales the current page relative to _zoom and moves it by the same formula as
		/// the double tap, treating e.Scale as the factor since Started so the focal point stays
		/// still.
		/// </summary>
		public void OnPinchEvent(GestureOverlayPinchEvent e)
		{
			if (Prospectus is null)
				return;

			switch (e.Status)
			{
				case GestureStatus.Started:
					// At zoom 1, a partly dragged carousel is snapped back to 0 before the pinch
					// records its anchors.
					if (_zoom == 1f && _imageTranslationX != 0)
					{
						TranslateImagesTo(0);
					}
					_dX = _imageTranslationX;
					_dY = _imageTranslationY;
					_startTX = _width / 2 - e.X;
					_startTY = _height / 2 - e.Y;
					break;
				case GestureStatus.Running:
					_imageScale = _zoom * e.Scale;
					_imageTranslationX = (e.Scale - 1) * _startTX + _dX * e.Scale;
					_imageTranslationY = (e.Scale - 1) * _startTY + _dY * e.Scale;
					break;
				case GestureStatus.Completed:
					// Below 1 the page resets, above MaxZoomFactor it snaps to the limit around
					// the same focal point, and in between the scale is committed and clamped.
					if (_imageScale < 1)
					{
						_zoom = 1;
						ScaleImageToZoom();
						TranslateImageTo(0, 0);
					}
					else if (_imageScale > MaxZoomFactor)
					{
						var zoomFactor = MaxZoomFactor / _zoom;
						_zoom = MaxZoomFactor;
						ScaleImageToZoom();
						TranslateImageTo((zoomFactor - 1) * _startTX + _dX * zoomFactor,
							(zoomFactor - 1) * _startTY + _dY * zoomFactor);
					}
					else
					{
						_zoom = _imageScale;
						TranslateImageIfNeeded();
					}
					break;
				// Canceling animates back to the committed _zoom but leaves the translation as it
				// is.
				case GestureStatus.Canceled:
					ScaleImageToZoom();
					break;
			}
		}

		/// <summary>
		/// Required by IGestureOverlayListener; both touch callbacks do nothing.
		/// </summary>
		public void OnTouchDown(GestureOverlayTapEvent e) { }

		public void OnTouchRelease() { }
		#endregion

		/// <summary>
		/// Only drops the references; the views themselves stay in Children.
		/// </summary>
		public void Dispose()
		{
			_pagesViews = null;
			_prospectusManager = null;
			_productOverlay = null;
		}
	}
}
