/*
 * Two renderers draw ZXing barcode bitmaps into Android ImageViews. The first keeps the library
 * renderer and only makes the image stretch to fill. The second owns a single ImageView and calls
 * Regenerate when the element changes, when any property changes, and when the size changes.
 * Regenerate sets up a BarcodeWriter from the element's options, format and size, then encodes and
 * shows the bitmap through the UI-thread helper, skipping that work once the renderer is disposed.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;
using ZXing.Net.Mobile.Forms.Android;
using Xamarin.Essentials;
using Bill.Utils.Helpers;
using ZXing.Common;
using PlatformImageViewRenderer = ZXing.Net.Mobile.Forms.Android.ZXingBarcodeImageViewRenderer;
using System;

namespace Bill.Droid.Renderer
{
    public class DefaultBarcodeImageViewRenderer : PlatformImageViewRenderer
    {
        public DefaultBarcodeImageViewRenderer() : base() { }

        protected override void OnElementChanged(ElementChangedEventArgs<ZXingBarcodeImageView> e)
        {
            base.OnElementChanged(e);
            // FitXy stretches the bitmap to both view dimensions without keeping its aspect ratio.
            if (Control is ImageView imageView)
                imageView.SetScaleType(ImageView.ScaleType.FitXy);
        }
    }

    public class BarcodeImageViewRenderer : ViewRenderer<ZXingBarcodeImageView, ImageView>
    {
        /// <summary>
        /// Set by Dispose and checked inside the queued UI work, so a regeneration that runs late
        /// does not write into a disposed view.
        /// </summary>
        bool _isDisposed;
        ZXingBarcodeImageView _formsView;
        ImageView _imageView;

        public BarcodeImageViewRenderer(Context context) : base(context) { }
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every property change regenerates, before the base renderer handles the change.
            Regenerate();
            base.OnElementPropertyChanged(sender, e);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ZXingBarcodeImageView> e)
        {
            _formsView = Element;

            // The ImageView is created once and reused across element changes; it takes the
            // current activity as its context.
            if (_imageView == null)
            {
                _imageView = new ImageView(Xamarin.Essentials.Platform.CurrentActivity);
                _imageView.SetScaleType(ImageView.ScaleType.FitXy);
                SetNativeControl(_imageView);
            }

            Regenerate();
            base.OnElementChanged(e);
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            Regenerate();
        }

        void Regenerate()
        {
            // With no element or an empty value nothing is drawn, and any previous bitmap stays in
            // place.
            if (_formsView != null && !string.IsNullOrEmpty(_formsView.BarcodeValue))
            {
                var writer = new BarcodeWriter();
                // When the element supplies options, the writer uses that same object, so the
                // PureBarcode, Width and Height assignments below write into it.
                if (_formsView != null && _formsView.BarcodeOptions != null)
                    writer.Options = _formsView.BarcodeOptions;

                if (_formsView != null)
                    writer.Format = _formsView.BarcodeFormat;

                writer.Options.PureBarcode = true;

                // Width precedence is a positive WidthRequest first, then the laid-out Width if it
                // is not -1. For example, WidthRequest -1 and Width 200 give 200; otherwise the
                // width already in the options is kept.
                if (Element.WidthRequest > 0)
                {
                    writer.Options.Width = Convert.ToInt32(Element.WidthRequest);
                }
                else if (Element.Width > -1)
                {
                    writer.Options.Width = Convert.ToInt32(Element.Width);
                }

                if (Element.HeightRequest > 0)
                {
                    writer.Options.Height = Convert.ToInt32(Element.HeightRequest);
                }
                else if(Element.Height > -1)
                {
                    writer.Options.Height = Convert.ToInt32(Element.Height);
                }

                var value = _formsView != null ? _formsView.BarcodeValue : string.Empty;
                // The value is read before dispatch, and encoding plus setting the bitmap both
                // happen inside the UI-thread callback.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    if (!_isDisposed)
                    {
                        var bitmap = writer.Write(value);
                        _imageView.SetImageBitmap(bitmap);
                    }
                }, false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            _isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
