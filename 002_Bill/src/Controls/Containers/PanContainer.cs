/*
 * Content view that follows a pan gesture by adding each movement to its own translation and
 * reports the resulting position through events. When a gesture starts, it records the time and
 * vertical translation and raises itself, and its parent, above their siblings. On completion, a
 * fast vertical movement is reported as a swipe; otherwise the final position is reported. Setting
 * IsActive to false makes it ignore all pan updates.
 */
using System;
using Xamarin.Forms;

namespace Bill.Controls.Containers
{
    public class PanContainer : ContentView
    {
        public event EventHandler<PanEventArgs> PannedCompleted;
        public event EventHandler<PanEventArgs> PannedRunning;
        public event EventHandler VerticalSwipeDone;

        public static readonly BindableProperty IsActiveProperty =
            BindableProperty.Create(
                nameof(IsActive),
                typeof(bool),
                typeof(PanContainer),
                true,
                BindingMode.OneWay);

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        /// <summary>
        /// Vertical speed limit in translation units per millisecond; above it, a completed pan
        /// counts as a swipe.
        /// </summary>
        private const int YSwipeThreshold = 3;
        /// <summary>
        /// Last TotalX/TotalY seen on iOS, used to turn running totals into per-update steps; reset
        /// to 0 when a pan completes.
        /// </summary>
        private double _oldX;
        private double _oldY;

        private DateTime _start;
        private double _startTranslationY;

        public PanContainer()
        {
            // Pan GR
            PanGestureRecognizer pan = new PanGestureRecognizer();
            pan.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(pan);
        }

        private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            if (!IsActive) return;

            double deltaX;
            double deltaY;

            // On iOS the totals are treated as running totals and the previous ones are
            // subtracted, so 10 then 25 gives steps of 10 then 15; on other platforms each
            // update's totals are added directly as the step.
            if (Device.RuntimePlatform == Device.iOS)
            {
                deltaX = e.TotalX - _oldX;
                deltaY = e.TotalY - _oldY;

                _oldX = e.TotalX;
                _oldY = e.TotalY;
            }
            else
            {
                deltaX = e.TotalX;
                deltaY = e.TotalY;
            }

            // Candidate centre and edges in parent coordinates: the layout bounds plus the current
            // translation plus this update's step.
            double newXCenter = Bounds.Center.X + TranslationX + deltaX;
            double newYCenter = Bounds.Center.Y + TranslationY + deltaY;
            
            double newRight = Bounds.Right + TranslationX + deltaX;
            double newLeft = Bounds.Left + TranslationX + deltaX;
            double newTop = Bounds.Top + TranslationY + deltaY;
            double newBottom = Bounds.Bottom + TranslationY + deltaY;

            // Si Pan Start, on deplace l'element en front
            if (e.StatusType == GestureStatus.Started)
            {
                _start = DateTime.Now;
                _startTranslationY = TranslationY;
                
                // Raising this view in its layout, and its parent in the grandparent layout, draws
                // the dragged view above its siblings at both levels.
                if (Parent is Layout<View> containingView)
                {
                    containingView.RaiseChild(this);
                }
                if (Parent is View parentAsView)
                {
                    if (Parent.Parent is Layout<View> parentContainingView)
                    {
                        parentContainingView.RaiseChild(parentAsView);
                    }
                }
            }

            switch (e.StatusType)
            {
                case GestureStatus.Started:
                case GestureStatus.Running:
                    // Started and Running both apply the step, so the first update already moves
                    // the view.
                    TranslationX += deltaX;
                    TranslationY += deltaY;

                    var eventArgs = new PanEventArgs
                    {
                        ElementPan = this,
                        NewXCenter = newXCenter,
                        NewYCenter = newYCenter,
                        NewLeft = newLeft,
                        NewRight = newRight,
                        NewTop = newTop,
                        NewBottom = newBottom,
                        TotalTranslationX = TranslationX,
                        TotalTranslationY = TranslationY,
                    };
                    PannedRunning?.Invoke(this, eventArgs);
                    break;
                case GestureStatus.Completed:
                    var diff = DateTime.Now - _start;
                    // Swipe test divides the vertical travel since the start by the elapsed
                    // milliseconds; 600 units in 150 ms gives 4, which is above 3, so
                    // VerticalSwipeDone fires and PannedCompleted does not.
                    if (Math.Abs(TranslationY - _startTranslationY) / diff.TotalMilliseconds > YSwipeThreshold)
                    {
                        _oldX = 0;
                        _oldY = 0;
                        VerticalSwipeDone?.Invoke(this, EventArgs.Empty);
                        return;
                    }
                    
                    // Completed does not move the view, so on iOS the step is taken back out and
                    // the reported values match the current translation.
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        _oldX = 0;
                        _oldY = 0;
                        
                        newXCenter -= deltaX;
                        newYCenter -= deltaY;
                        
                        newRight -= deltaX;
                        newLeft -= deltaX;
                        newTop -= deltaY;
                        newBottom -= deltaY;
                    }
                    
                    // Reported only after a slow pan; Canceled leaves the translation where it is
                    // and raises nothing.
                    var eventArgs2 = new PanEventArgs
                    {
                        ElementPan = this,
                        NewXCenter = newXCenter,
                        NewYCenter = newYCenter,
                        NewLeft = newLeft,
                        NewRight = newRight,
                        NewTop = newTop,
                        NewBottom = newBottom,
                        TotalTranslationX = TranslationX,
                        TotalTranslationY = TranslationY,
                    };
                    PannedCompleted?.Invoke(this, eventArgs2);
                    break;
                case GestureStatus.Canceled:
                    break;
            }
        }

        /// <summary>
        /// Positions are the view's bounds offset by its translation; the Total values are
        /// TranslationX and TranslationY after this update.
        /// </summary>
        public class PanEventArgs : EventArgs
        {
            public View ElementPan { get; set; }
            public double NewXCenter { get; set; }
            public double NewYCenter { get; set; }

            public double NewRight { get; set; }
            public double NewLeft { get; set; }
            public double NewTop { get; set; }
            public double NewBottom { get; set; }

            public double TotalTranslationX { get; set; }
            public double TotalTranslationY { get; set; }
        }
    }
}
