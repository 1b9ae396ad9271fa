/*
 * Registers a renderer for the Xamarin.Forms WebView that adds nothing to the base
 * WebViewRenderer; WebViewPaymentRenderer builds on it.
 */
using Android.Content;
using Bill.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(WebView), typeof(DefaultWebviewRenderer))]
namespace Bill.Droid.Renderer
{
    public class DefaultWebviewRenderer : WebViewRenderer
    {
        public DefaultWebviewRenderer(Context context) : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
        }
    }
}
