/*
 * ListView renderer that hides the selection highlight when SelectionMode is None and restores the
 * saved selector otherwise. It also tints a SwipeRefreshLayout parent's spinner with an
 * application resource color.
 */
using Android.Content;
using Android.Graphics;
using AndroidX.SwipeRefreshLayout.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using PlatformListViewRenderer = Xamarin.Forms.Platform.Android.ListViewRenderer;

namespace Bill.Droid.Renderer
{
    public class DefaultListViewRenderer : PlatformListViewRenderer
    {
        private Android.Graphics.Drawables.Drawable _selectorDrawable;

        public DefaultListViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);

            // Without a SwipeRefreshLayout parent it returns here, so selection mode is applied
            // only by later property changes.
            if (!(Control.Parent is SwipeRefreshLayout refreshLayout))
                return;

            if (e.NewElement != null && Control != null)
                UpdateSelectionMode();

            // The resource must exist and be a Forms Color, or this lookup and cast throw.
            refreshLayout.SetColorSchemeColors(((Xamarin.Forms.Color)Application.Current.Resources["TormeliaPrimaryColor"]).ToAndroid());
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == "SelectionMode")
                UpdateSelectionMode();
        }

        void UpdateSelectionMode()
        {
            var listView = Element;
            var listViewRenderer = Control;

            if (listView != null && listViewRenderer != null)
                if (listView.SelectionMode == ListViewSelectionMode.None)
                {
                    // The original selector is saved before being replaced with a transparent one,
                    // so it can be restored later.
                    _selectorDrawable = listViewRenderer.Selector;
                    listViewRenderer.Selector = new Android.Graphics.Drawables.ColorDrawable(Xamarin.Forms.Color.Transparent.ToAndroid());
                }
                else if (_selectorDrawable != null)
                {
                    listViewRenderer.Selector = _selectorDrawable;
                }
        }
    }
}
