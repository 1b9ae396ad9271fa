using System;
using Xamarin.Forms;
namespace Bill.Controls
{
    /// <summary>
    /// Custom <see cref="WebView"/> with ContentHeightChanged event
    /// </summary>
    public class WebViewExtended : WebView
    {
        /// <summary>
        /// Carries the new height, or 0 when the sender gives no height.
        /// </summary>
        public event EventHandler<int> ContentHeightChanged;

        /// <summary>
        /// Read by the iOS renderer only (no pinch zoom there); the Android head, the only one of
        /// this app's heads, zooms as the page allows.
        /// </summary>
        public bool DisableZoomIos { get; set; }

        public WebViewExtended()
        {
            // Removing first keeps at most one subscription.
            Navigated -= Handle_Navigated; //Prevent double subscribing
            Navigated += Handle_Navigated;
        }

        public void TriggerContentHeightChanged()
        {
            ContentHeightChanged?.Invoke(this, 0);
        }

        public void TriggerContentHeightChanged(int height)
        {
            ContentHeightChanged?.Invoke(this, height);
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // A new source may change the content height, so listeners are told with 0.
            if (propertyName == SourceProperty.PropertyName)
            {
                ContentHeightChanged?.Invoke(this, 0);
            }
        }

        private void Handle_Navigated(object sender, WebNavigatedEventArgs e)
        {
            ContentHeightChanged?.Invoke(this, 0);
        }
    }

}
