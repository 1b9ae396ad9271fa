/*
 * A Grid that stacks an expanded header and an optional collapsed header above scrolling content,
 * driven by scroll offsets from an ICollapsibleControlTrigger. Each scroll moves the expanded
 * header up by the offset. Once the visible part of the expanded header is no taller than the
 * collapsed header, the control switches to the collapsed header, and it switches back on a later
 * translate. The expanded header's measured height is handed to the trigger, and listeners are
 * told when that header scrolls fully out of view.
 */
using System;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Business.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.Controls.Containers
{
    public class CollapsibleControl : Grid
    {
        private ICollapsibleControlTrigger _scrollableContent = null;
        private bool _isCollapsed;
        /// <summary>
        /// Remembers the last reported hidden state, so ExpendedContentIsHiddenChanged fires only
        /// when the state changes.
        /// </summary>
        private bool _expendContentIsHidden;
        private ContentView _expandedContent;
        private ContentView _collapsedContent;

        public event EventHandler<bool> ExpendedContentIsHiddenChanged;

        /// <summary>
        /// When true, the inner content of the header being revealed fades in from zero opacity
        /// instead of appearing at once.
        /// </summary>
        public bool FadeDuringTransition { get; set; } = true;

        public ContentView ExpandedContent
        {
            get
            {
                return _expandedContent;
            }
            set
            {
                _expandedContent = value;
                if (_expandedContent != null)
                {
                    // A new measured height must reach the trigger, so each size change re-runs
                    // the readiness check.
                    _expandedContent.SizeChanged += ExpandedViewSizeChanged;
                    Children.Add(_expandedContent);
                }
            }
        }

        public ContentView CollapsedContent
        {
            get
            {
                return _collapsedContent;
            }
            set
            {
                _collapsedContent = value;
                if (_collapsedContent != null)
                {
                    // The collapsed header sits at the top and starts invisible; only
                    // CollapseTransitionAsync makes it visible.
                    _collapsedContent.VerticalOptions = LayoutOptions.Start;
                    _collapsedContent.Opacity = 0;
                    Children.Add(_collapsedContent);
                }
            }
        }

        public ICollapsibleControlTrigger ScrollableContent
        {
            get
            {
                return _scrollableContent;
            }
            set
            {
                _scrollableContent = value;
                if (_scrollableContent != null)
                {
                    _scrollableContent.OnContentScroll += OnScrollableContentScrolled;
                    // If the header is already measured, its height is passed now; otherwise this
                    // waits for SizeChanged.
                    TransformViewsIfReady();
                }
            }
        }

        private void ExpandedViewSizeChanged(object sender, EventArgs e)
        {
            TransformViewsIfReady();
        }

        private void TransformViewsIfReady()
        {
            if (ExpandedContent != null && ExpandedContent.Height > 0 && IsVisible && ScrollableContent != null)
            {
                // A negative HeightRequest means no explicit request, so the measured Height is
                // used instead.
                var height = ExpandedContent.HeightRequest < 0 ? ExpandedContent.Height : ExpandedContent.HeightRequest;
                ScrollableContent.UpdateViewOnCollapsibleHeaderDefined(height);
            }
        }

        private void OnScrollableContentScrolled(object sender, double scrollY)
        {
            if (Height < 0 || ExpandedContent == null)
            {
                return;
            }

            // Example: with a 200-tall header and scrollY 150, 50 remains visible; a 60-tall
            // collapsed header then triggers the collapse.
            var visibleExpSize = ExpandedContent.Height - scrollY;

            if (CollapsedContent == null)
            {
                TranslateExpandedContent(scrollY);
                return;
            }

            if (CollapsedContent.Height >= visibleExpSize)
            {
                // Collapse runs once per crossing; further scrolls below the threshold leave the
                // header where it is until the visible part grows again.
                if (!_isCollapsed)
                {
                    TranslateExpandedContent(scrollY);
                    _isCollapsed = true;
                    CollapseTransitionAsync().FireAndForget();
                }
            }
            else
            {
                TranslateExpandedContent(scrollY);
            }
        }

        private void TranslateExpandedContent(double scrollY)
        {
            // Clamps the translation so a negative scrollY (overscroll) never pushes the header
            // down: scrollY -20 gives 0, and scrollY 30 gives -30.
            _expandedContent.TranslationY = -scrollY > 0 ? 0 : -scrollY;

            if (_isCollapsed)
            {
                _isCollapsed = false;
                ExpandTransitionAsync().FireAndForget();
            }

            // A scrollY exactly equal to the height changes neither state.
            if (scrollY > _expandedContent.Height && !_expendContentIsHidden)
            {
                _expendContentIsHidden = true;
                ExpendedContentIsHiddenChanged?.Invoke(this, _expendContentIsHidden);
            }
            else if (scrollY < _expandedContent.Height && _expendContentIsHidden)
            {
                _expendContentIsHidden = false;
                ExpendedContentIsHiddenChanged?.Invoke(this, _expendContentIsHidden);
            }
        }

        private async Task CollapseTransitionAsync()
        {
            // The containers' opacities are swapped at once; only the inner content is animated,
            // so the other header never shows through.
            ExpandedContent.Opacity = 0;
            CollapsedContent.Opacity = 1;
            if (FadeDuringTransition)
            {
                CollapsedContent.Content.Opacity = 0;
                await CollapsedContent.Content.FadeTo(1);
            }
            else
            {
                CollapsedContent.Content.Opacity = 1;
            }
        }

        private async Task ExpandTransitionAsync()
        {
            CollapsedContent.Opacity = 0;
            ExpandedContent.Opacity = 1;
            if (FadeDuringTransition)
            {
                ExpandedContent.Content.Opacity = 0;
                await ExpandedContent.Content.FadeTo(1);
            }
            else
            {
                ExpandedContent.Content.Opacity = 1;
            }
        }
    }
}
