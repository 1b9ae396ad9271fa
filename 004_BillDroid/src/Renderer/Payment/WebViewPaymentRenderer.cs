/*
 * Connects a WebViewPayment page to native code. The renderer exposes a JSPaymentBridge to the
 * page's JavaScript under the name SDK, and when the page calls notifyFinalStateWithToken the
 * state and token are wrapped in an AddPaymentMethodResult and handed to the element's
 * AddPaymentMethodResultInterceptedAction.
 */
using Android.Content;
using Android.Runtime;
using Android.Webkit;
using Bill.UI.PaiementMobile.MethodesPaiement;
using Java.Interop;
using System;
using Java.Lang;
using Bill.Services.PaiementMobile;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.ExportRenderer(typeof(WebViewPayment), typeof(Bill.Droid.Renderer.Payment.WebViewPaymentRenderer))]
namespace Bill.Droid.Renderer.Payment
{
    public class WebViewPaymentRenderer : DefaultWebviewRenderer
    {
        public WebViewPaymentRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                var element = (WebViewPayment)Element;
               
                // The bridge is added only once a native WebView exists.
                if (Control == null) return;

                Control.AddJavascriptInterface(new JSPaymentBridge(element), "SDK");
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }
    }

    public class JSPaymentBridge : Java.Lang.Object
    {
        private readonly WebViewPayment _formsWebView;

        public JSPaymentBridge(WebViewPayment formsWebView)
        {
            _formsWebView = formsWebView;
        }

        /// <summary>
        /// Export and JavascriptInterface make this method callable from page JavaScript as
        /// SDK.notifyFinalStateWithToken(state, token); nothing happens if no action is set on the
        /// element.
        /// </summary>
        [Export]
        [JavascriptInterface]
        public void notifyFinalStateWithToken(string state, string token)
        {
            _formsWebView.AddPaymentMethodResultInterceptedAction?.Invoke(new AddPaymentMethodResult(state, token)); 
        }
    }
}
