/*
 * Stacks a header view above a body view in one grid cell. It slides the header out of sight once
 * a registered ListView scrolls past a threshold, and brings it back when the list returns to the
 * top. Setting CollapsableHeader or ContentBody adds that view to the grid. The header's
 * SizeChanged then pushes the body down by the header height and hooks a scroll listener effect
 * onto each registered list, so lists must be registered before the header gets its size. Two
 * flags keep scroll and resize events from acting during an animation and record which state the
 * header was sent to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bill.Effects;
using Bill.Utils.Helpers;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Controls.Containers
{
    public partial class ParallaxContainer : Grid
    {
        public static readonly BindableProperty CollapsableHeaderProperty =
            BindableProperty.Create(nameof(CollapsableHeader), typeof(View), typeof(ParallaxContainer), null,
                propertyChanged: CollapsableHeaderChanged);

        public static readonly BindableProperty ContentBodyProperty =
            BindableProperty.Create(nameof(ContentBody), typeof(View), typeof(ParallaxContainer), null,
                propertyChanged: ContentBodyChanged);

        /// <summary>
        /// Scroll offset, as reported by the listener effect, at or beyond which the header
        /// collapses; the default is 200.
        /// </summary>
        public static readonly BindableProperty ScrollYThresholdProperty =
            BindableProperty.Create(nameof(ScrollYThreshold), typeof(double), typeof(ParallaxContainer), 200d);

        /// <summary>
        /// Lists whose scroll offsets drive collapse and expand; a list added twice gets two
        /// listener effects.
        /// </summary>
        private readonly List<ListView> _triggeringListViews = new List<ListView>();
        /// <summary>
        /// True from the start of an animation until its finished callback runs; scroll and
        /// header-size events are ignored meanwhile.
        /// </summary>
        private bool _animationPlaying;
        /// <summary>
        /// Which end state the header was last sent to; it is set before the animation starts, not
        /// when it ends.
        /// </summary>
        private bool _headerCollapsed;

        public ParallaxContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised with the header height when the header is shown or resized, and with 0 when it
        /// collapses.
        /// </summary>
        public event EventHandler<double> HeaderVisibilityChanged;

        public View CollapsableHeader
        {
            get => (View) GetValue(CollapsableHeaderProperty);
            set => SetValue(CollapsableHeaderProperty, value);
        }

        public View ContentBody
        {
            get => (View) GetValue(ContentBodyProperty);
            set => SetValue(ContentBodyProperty, value);
        }

        public double ScrollYThreshold
        {
            get => (double) GetValue(ScrollYThresholdProperty);
            set => SetValue(ScrollYThresholdProperty, value);
        }

        /// <summary>
        /// Registration only takes effect at the next header SizeChanged, which is where listeners
        /// are attached.
        /// </summary>
        public void SetTriggeringListView(ListView listView)
        {
            _triggeringListViews.Add(listView);
        }

        public void SetTriggeringListViewAdditional(ListView listView)
        {
            _triggeringListViews.Add(listView);
        }

        private static void CollapsableHeaderChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Any value that is not a Layout<View>, including null, is ignored here, so such a
            // header never joins the grid or gets the size handler.
            if (!(newValue is Layout<View> view)) return;
            var parallaxContainer = (ParallaxContainer) bindable;

            // Start keeps the header at the top of the cell instead of stretching it, so its
            // Height is its own requested height.
            view.VerticalOptions = LayoutOptions.Start;
            // Size changes drive the rest: they set the body offset and attach the scroll
            // listeners.
            parallaxContainer.CollapsableHeader.SizeChanged += parallaxContainer.HeaderSizeChanged;
            parallaxContainer.Children.Add(view);
        }

        private static void ContentBodyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(newValue is Layout<View> view)) return;
            var parallaxContainer = (ParallaxContainer) bindable;
            parallaxContainer.Children.Add(view);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (CollapsableHeader != null)
                CollapsableHeader.BindingContext = BindingContext;
            ContentBody.BindingContext = BindingContext;
        }

        public void HeaderSizeChanged(object sender, EventArgs e)
        {
            // Skipped while animating, which leaves listeners and offsets as they are.
            if (_animationPlaying) return;

            var header = (View) sender;

            // Removing the effects first means each resize leaves one fresh set of listeners
            // instead of adding another set per resize.
            DetachEventHandlers();

            // A zero or negative height leaves the body unshifted and no listeners attached, so
            // scrolling does nothing until a later positive size arrives.
            if (header.Height <= 0)
            {
                ContentBody.TranslationY = 0;
                HeaderVisibilityChanged?.Invoke(this, header.Height);
                return;
            }

            if (_triggeringListViews == null)
                return;

            // Shifting the body down by the header height, e.g. 120, keeps it below the header,
            // which shares the same grid cell.
            ContentBody.TranslationY = header.Height;
            HeaderVisibilityChanged?.Invoke(this, header.Height);
            AttachScrollListener();
        }

        private void AttachScrollListener()
        {
            foreach (var triggeringListView in _triggeringListViews)
            {
                // Every registered list reports into ScrollChanged, so all of them share one
                // collapse state.
                var effect = new ListViewSrollListenerEffect {OnScrollVerticalChangedAction = ScrollChanged};
                triggeringListView.Effects.Add(effect);
            }
        }

        private void DetachEventHandlers()
        {
            if (_triggeringListViews == null) return;

            foreach (var triggeringListView in _triggeringListViews)
            {
                // ToList copies the matches so the Effects collection isn't changed while it is
                // being enumerated.
                triggeringListView.Effects.OfType<ListViewSrollListenerEffect>().ToList()
                    .ForEach(effect => { triggeringListView.Effects.Remove(effect); });
            }
        }

        private void ScrollChanged(double scrollY)
        {
            if (_animationPlaying) return;

            // Collapse only from the expanded state: with threshold 200, a scroll to 250
            // collapses. Expand only when the offset is exactly 0, so scrolling back to 50 keeps
            // the header hidden.
            if (_headerCollapsed == false && scrollY >= ScrollYThreshold)
                CollapseHeader();

            else if (_headerCollapsed && scrollY == 0)
                ExpandHeader();
        }

        private void CollapseHeader()
        {
            _headerCollapsed = true;
            // Listeners hear the new state before the animation starts.
            HeaderVisibilityChanged?.Invoke(this, 0);
            // With a header height of 120, the header ends at -120 and the body at 120 + (-120) =
            // 0.
            AnimateHeader(-CollapsableHeader.Height);
        }

        private void ExpandHeader()
        {
            _headerCollapsed = false;
            HeaderVisibilityChanged?.Invoke(this, CollapsableHeader.Height);
            // Back at 0 the header sits in place, and the body ends at the header height again.
            AnimateHeader(0);
        }

        private void AnimateHeader(double translationTarget)
        {
            // Marshalled to the UI thread because it changes view properties and starts an
            // animation.
            ThreadHelper.InvokeOnUIThread(() =>
            {
                _animationPlaying = true;

                // Each frame keeps the body at header.Height + input, directly under the moving
                // header; frames come every 16 ms over 250 ms with SinIn easing, and the finished
                // callback clears the flag.
                CollapsableHeader.Animate("CollapseHeader", input =>
                    {
                        CollapsableHeader.TranslationY = input;
                        ContentBody.TranslationY = CollapsableHeader.Height + input;
                    }, TranslationY, translationTarget, 16, 250, Easing.SinIn,
                    (arg1, arg2) => { _animationPlaying = false; });
            });
        }
    }
}
