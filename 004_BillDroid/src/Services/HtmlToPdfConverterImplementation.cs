/*
 * Renders an HTML string in an off-screen WebView laid out at the configured page size, then
 * leaves the rest of the work to a WebViewCallBack built from the settings and the status
 * callback.
 */
using Android.Webkit;
using Bill.Models.PdfGeneration;
using Bill.Services.Abstract;
using System;
using static Bill.Models.PdfGeneration.PdfGeneratorService;

namespace Bill.Droid.Services
{
    public class HtmlToPdfConverterImplementation : IHtmlToPdfGenerator
    {
        public void Convert(string htmlString, Action<PdfGenerationStatus> onPdfGenerationStatusChanged, HtmlToPdfSettings htmlToPdfSettings)
        {
            try
            {
                var webView = new WebView(Android.App.Application.Context);

                webView.Settings.JavaScriptEnabled = true;
                webView.DrawingCacheEnabled = true;

                // Software rendering keeps the page drawable without attaching the view to a
                // window.
                webView.SetLayerType(LayerType.Software, null);

                webView.Layout(0, 0, htmlToPdfSettings.PageWidth, htmlToPdfSettings.PageHeight);
                webView.LoadData(htmlString, "text/html; charset=utf-8", "UTF-8");

                webView.SetWebViewClient(new WebViewCallBack(htmlToPdfSettings, onPdfGenerationStatusChanged));
            }
            catch
            {
                // Only exceptions thrown while setting up the view reach this handler.
                onPdfGenerationStatusChanged(PdfGenerationStatus.Error);
            }
        }
    }
}
