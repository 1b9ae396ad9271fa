/*
 * Lets markup attach an image URL to any View so that tapping the View opens an image popup.
 * Setting a non-empty ZoomUrl installs one tap recognizer, tagged with ZoomGestureId, and later
 * changes reuse it. ViewTapped reads the current URL and pushes an ImagePopupViewModel through the
 * registered NavigationService.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace Bill.AttachedProperties
{
    public static class ZoomImage
    {
        public static readonly BindableProperty ZoomUrlProperty = BindableProperty.CreateAttached("ZoomUrl", typeof(string), typeof(ZoomImage), string.Empty, BindingMode.OneWay, null, ZoomUrlChanged);
        /// <summary>
        /// Tag on the recognizer this class adds, so that a second non-empty value finds it and no
        /// duplicate tap handler is added.
        /// </summary>
        const string ZoomGestureId = "ZoomTapGesture";

        public static string GetZoomUrl(BindableObject view)
        {
            return (string)view.GetValue(ZoomUrlProperty);
        }

        public static void SetZoomUrl(BindableObject view, string value)
        {
            view.SetValue(ZoomUrlProperty, value);
        }

        static void ZoomUrlChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Only Views have gesture recognizers; other bindables keep the value but get no tap
            // behaviour.
            var view = bindable as View;
            if (view != null)
            {
                if (newValue is string uri)
                {
                    // A null or empty value adds nothing and removes no existing recognizer; a tap
                    // then returns early in ViewTapped.
                    if (!string.IsNullOrEmpty(uri))
                    {
                        var hasTapGestureRecognizer = view.GestureRecognizers.FirstOrDefault(g => g is TapGestureRecognizer tapGesture && tapGesture.ClassId == ZoomGestureId) != null;

                        if (!hasTapGestureRecognizer)
                        {
                            var tapGestureRecognizer = new TapGestureRecognizer
                            {
                                ClassId = ZoomGestureId,
                            };
                            tapGestureRecognizer.Tapped += ViewTapped;

                            view.GestureRecognizers.Add(tapGestureRecognizer);
                        }
                    }
                }

            }
        }

        static void ViewTapped(object sender, EventArgs e)
        {
            var view = sender as View;
            // The URL is read at tap time, so a changed value is shown without re-registering the
            // gesture; a URL cleared since then opens nothing.
            var url = GetZoomUrl(view);
            if (string.IsNullOrEmpty(url))
                return;
            var popupModel = new ViewModels.Divers.ImagePopupViewModel(url);
            DependencyService.Get<Bill.Services.NavigationService>().PushPopupAsync(popupModel);
        }
    }
}
