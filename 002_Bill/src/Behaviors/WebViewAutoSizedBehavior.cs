/*
 * Resizes a WebViewExtended to its content height each time the control raises
 * ContentHeightChanged. A reported height of zero makes it measure the page body with JavaScript
 * instead. The height it gets is then either set at once or animated from the current height. The
 * event handler starts this work without awaiting it.
 */
using System;
using System.Threading.Tasks;
using Bill.Controls;
using Bill.Core;
using Bill.Business.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.Behaviors
{
    public class WebViewAutoSizedBehavior : Behavior<WebViewExtended>
    {
        /// <summary>
        /// The target of the last resize applied or started; a new request for the same height is
        /// ignored.
        /// </summary>
        private int _animatingHeight;

        /// <summary>
        /// False sets each new height at once instead of animating toward it.
        /// </summary>
        public bool IsAnimated { get; set; } = true;

        protected override void OnAttachedTo(WebViewExtended bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.ContentHeightChanged += OnContentHeightChanged;
        }

        protected override void OnDetachingFrom(WebViewExtended bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.ContentHeightChanged -= OnContentHeightChanged;
        }

        private void OnContentHeightChanged(object sender,
            int possibleSendHeight)
        {
            var webView = (WebViewExtended)sender;
            ResizeToFitContentHeightAsync(webView,
                    possibleSendHeight)
                .FireAndForget();
        }

        private async Task ResizeToFitContentHeightAsync(WebViewExtended webView,
            int possibleHeight)
        {
            int height;

            // A zero report means no height was given, so the page body is measured instead.
            if (possibleHeight == 0)
            {
                var heightString = await webView.EvaluateJavaScriptAsync(
                    "document.body.offsetHeight+parseInt(window.getComputedStyle(document.body).getPropertyValue('margin-top'))+parseInt(window.getComputedStyle(document.body).getPropertyValue('margin-bottom'))");
                // The script returns the body's offset height plus its top and bottom margins, and
                // the result is parsed as an integer.
                height = int.Parse(heightString);
            }
            else
            {
                height = possibleHeight;
            }

            // A height of zero, whether reported or measured, leaves the view as it is.
            if (height != 0)
            {
                AnimateHeight(webView,
                    height);
            }
        }

        private void AnimateHeight(WebViewExtended webView,
            int height)
        {
            if (_animatingHeight == height)
            {
                return;
            }

            var interval = TimeSpan.FromMilliseconds(16);

            // Any running height animation is stopped first, so two animations never set
            // HeightRequest at the same time.
            webView.AbortAnimation(nameof(AnimateHeight));
            _animatingHeight = height;

            // The duration in milliseconds is a quarter of the distance: going from 100 to 500
            // takes 100 ms. Any change under 64 gives less than 16 ms, and that height is set at
            // once.
            var duration = Math.Abs(webView.Height - height) / 4;

            if (!IsAnimated || duration < interval.TotalMilliseconds)
            {
                webView.HeightRequest = height;
                return;
            }

            var animation = new Animation(value => { webView.HeightRequest = value; },
                webView.Height,
                height);

            // The animation runs at a 16 ms rate; Convert.ToUInt32 rounds the fractional duration.
            animation.Commit(webView,
                nameof(AnimateHeight),
                16,
                Convert.ToUInt32(duration));
        }
    }
}
