/*
 * Shows a child view that can be pinch-zoomed and panned. Whenever ChildContent is set, it is
 * wrapped in a new grid with a GestureOverlay on top, and that overlay reports pinch and pan
 * gestures back to this view. A pinch changes ZoomLevel, whose change handler keeps it between 0.7
 * and 6 and applies it as the child's scale. A pan moves the child, limited by the size of its
 * visible grid children. The fields _startTX and _startTY are shared: a pinch stores the offset of
 * the pinch point from the child's center in them, while a pan stores its starting translation,
 * and each gesture overwrites them when it starts.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace Bill.Controls.Containers
{
    public class ZoomableView : ContentView, IGestureOverlayListener
    {
        private const double MinimumZoom = 0.7;
        private const double MaximumZoom = 6;
        /// <summary>
        /// Zoom level at the start of the current pinch; a pinch multiplies its scale factor onto
        /// this value.
        /// </summary>
        private double _currentZoom = MinimumZoom;

        /// <summary>
        /// Two-way bindable so callers can set the zoom and also observe zoom changes made by
        /// gestures.
        /// </summary>
        public static readonly BindableProperty ZoomLevelProperty = BindableProperty.Create(
            propertyName: nameof(ZoomLevel), 
            returnType: typeof(double), 
            declaringType: typeof(ZoomableView), 
            defaultValue: 1d, 
            BindingMode.TwoWay,
            propertyChanged: ZoomChanged);

        public class ScaleEventArgs : EventArgs
        {
            public double Scale { get; set; }
        }
        public event EventHandler<ScaleEventArgs> OnScaleEvent;
        
        private double ContentTranslationX
        {
            set => ChildContent.TranslationX = value;
            get => ChildContent.TranslationX;
        }
        private double ContentTranslationY
        {
            set => ChildContent.TranslationY = value;
            get => ChildContent.TranslationY;
        }
       
        /// <summary>
        /// Subscribers are notified before the new scale is applied to the child.
        /// </summary>
        private void SetContentScale(double value)
        {
            OnScaleEvent?.Invoke(this, new ScaleEventArgs {Scale = value});
            ChildContent.Scale = value;
        }

        public double ZoomLevel
        {
            get => (double)GetValue(ZoomLevelProperty);
            set => SetValue(ZoomLevelProperty, value);
        }

        public static readonly BindableProperty ChildContentProperty = BindableProperty.Create(
            nameof(ChildContent), typeof(View), typeof(ZoomableView), default(View), BindingMode.OneWay,
            propertyChanged: ContentChanged);

        public View ChildContent
        {
            get => (View)GetValue(ChildContentProperty);
            set => SetValue(ChildContentProperty, value);
        }

        //Gives the maximum width and height of the visible children of a grid content
        private double[] GetContentBounds()
        {
            // Index 0 holds the width and index 1 the height. Both stay 0 when the child is not a
            // Grid or has no visible children, which limits panning to zero.
            var bounds = new double[2];
            if (ChildContent is Grid grid)
            {
                var views = grid.Children.Where(view => view.IsVisible && view.Opacity > 0).ToList();
                if (views.Any())
                {
                    bounds[0] = views.Max(view => view.Width);
                    bounds[1] = views.Max(view => view.Height);
                }
            }

            return bounds;
        }

        private double _startTX = 0;
        private double _startTY = 0;
        private double _dX = 0;
        private double _dY = 0;

        private static void ZoomChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var zoomGrid = (ZoomableView)bindable;
            // Setting an out-of-range value re-enters this handler with the limit value, which is
            // then in range and gets applied. For example, 8 becomes 6, and 6 is then scaled.
            if ((double) zoomGrid.ZoomLevel < MinimumZoom)
                zoomGrid.ZoomLevel = MinimumZoom;
            else if ((double) zoomGrid.ZoomLevel > MaximumZoom)
                zoomGrid.ZoomLevel = MaximumZoom;
            else
                zoomGrid.SetContentScale((double) zoomGrid.ZoomLevel);
        }

        private static void ContentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var zoomGrid = (ZoomableView)bindable;
            // A new wrapper grid is built each time. The overlay is added after the content so it
            // sits on top and receives touches.
            var outerGrid = new Grid();
            outerGrid.Children.Add(zoomGrid.ChildContent);
            outerGrid.Children.Add(new GestureOverlay(zoomGrid));
            zoomGrid.Content = outerGrid;
        }

        public void OnPinchEvent(GestureOverlayPinchEvent e)
        {
            switch (e.Status)
            {
                case GestureStatus.Started:
                    _currentZoom = ZoomLevel;
                    _dX = ContentTranslationX;
                    _dY= ContentTranslationY;
                    // Offset of the pinch point from the child's center, so the zoom is anchored
                    // under the fingers.
                    _startTX = ChildContent.Width / 2 - e.X;
                    _startTY = ChildContent.Height / 2 - e.Y;
                    break;
                case GestureStatus.Running:
                    var oldValue = ZoomLevel;
                    // e.Scale is treated as relative to the start of the gesture, so a scale of 2
                    // from a zoom of 1.5 gives 3.
                    ZoomLevel = _currentZoom * e.Scale;
                    // The translation is only adjusted when the zoom actually changed, so pinching
                    // further at a limit does not shift the content.
                    if (Math.Abs(ZoomLevel - oldValue) > 0)
                    {
                        // For example, with a width of 400, a pinch at x=100 gives _startTX = 100;
                        // at scale 2 with _dX = 0, the content moves 100px right to keep that
                        // point under the fingers.
                        ContentTranslationX = (e.Scale - 1) * _startTX + _dX * e.Scale;
                        ContentTranslationY = (e.Scale - 1) * _startTY + _dY * e.Scale;
                    }
                    break;
                case GestureStatus.Completed:
                    // Stores the base zoom, kept within limits, for the next pinch.
                    if ((double) ZoomLevel < MinimumZoom)
                        _currentZoom = MinimumZoom;
                    else if ((double) ZoomLevel > MaximumZoom)
                        _currentZoom = MaximumZoom;
                    else
                        _currentZoom = (double) ZoomLevel;
                    break;
            }
        }

        public void OnPanEvent(GestureOverlayPanEvent e)
        {
             var newZoomBounds = GetContentBounds();
             var zoomFactor = (double) ZoomLevel;
             // Half of the widest visible child scaled by the zoom. For example, a width of 300 at
             // zoom 2 allows ±300px.
             var maxMovementX = ((newZoomBounds[0]) * zoomFactor) / 2;
             var maxMovementY = ((newZoomBounds[1]) * zoomFactor) / 2;
             switch (e.Status)
             {
                 case GestureStatus.Started:
                     _startTX = ContentTranslationX;
                     _startTY = ContentTranslationY;
                     break;
                 case GestureStatus.Running:
                     var newTranslationX = _startTX + e.TotalX;
                     var newTranslationY = _startTY + e.TotalY;
                     // Values beyond the limit are set to the limit on the same side.
                     if (Math.Abs(newTranslationX) < maxMovementX)
                         ContentTranslationX = newTranslationX;
                     else
                         ContentTranslationX = newTranslationX > 0 ? maxMovementX : 
                             (-maxMovementX);
                     if (Math.Abs(newTranslationY) < maxMovementY)
                         ContentTranslationY = newTranslationY;
                     else
                         ContentTranslationY = newTranslationY > 0 ? maxMovementY : (-maxMovementY);
                     break;
             }
        }

        /// <summary>
        /// These members are required by IGestureOverlayListener; touches and taps have no effect
        /// here.
        /// </summary>
        public void OnTouchDown(GestureOverlayTapEvent e)
        {
            
        }

        public void OnTouchRelease()
        {
            
        }

        public void OnTapEvent(GestureOverlayTapEvent e)
        {
            
        }

        public void OnDoubleTapEvent(GestureOverlayTapEvent e)
        {
            
        }
    }
}
