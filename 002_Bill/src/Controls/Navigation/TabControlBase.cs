/*
 * Keeps a stack of TabContentView pages inside GridContentView and animates moves between them on
 * top of a Xamarin.Forms Grid. ReplaceView resets the stack to one root view. PushView slides a
 * new view in from the right over the current one. PopView slides the top view out and either
 * reveals the view beneath it or asks NavigationService to rebuild the tab from CurrentTabInfo's
 * navigation links. PopToRoot and RemoveView trim the stack, and _isNavigating makes PushView
 * ignore calls until a transition has settled. A separate overlay animation flies an image from a
 * given point to the button returned by GetListeMemoButton.
 */
using Bill.Services;
using Bill.UI;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.Controls.Navigation
{
    public class TabControlBase : Grid
    {
        /// <summary>
        /// Used both as the TranslateTo length (converted to uint) and as the extra delay before
        /// PushView releases _isNavigating.
        /// </summary>
        private const int TransitionDurationMilliseconds = 350;

        /// <summary>
        /// PopView trims its NavigationLinks in step with the view stack.
        /// </summary>
        internal UI.TabControl.TabInfo CurrentTabInfo { get; set; }
        internal PageExtended CurrentModalPage { get; set; }

        /// <summary>
        /// Must be set by a derived class before any navigation call, since every method
        /// dereferences it; the last child is drawn on top.
        /// </summary>
        protected Grid GridContentView { get; set; }

        /// <summary>
        /// Stack order: index 0 is the root and the last entry is the visible view.
        /// </summary>
        private readonly List<TabContentView> _internalNavigation = new List<TabContentView>();
        private bool _isNavigating = false;

        internal void ReplaceView(ContentView newView)
        {
            ThreadHelper.InvokeOnUIThread(() =>
            {
                bool shouldUpdateGC = false;
                GridContentView.Children.Clear();
                GridContentView.Children.Add(newView);

                // Views being replaced get OnDisappearing(false) and are disposed before the list
                // is cleared.
                if (_internalNavigation.Any())
                {
                    foreach (var tabContentView in _internalNavigation)
                    {
                        tabContentView?.OnDisappearing(false);
                        tabContentView?.Dispose();
                    }

                    _internalNavigation.Clear();
                    shouldUpdateGC = true;
                }

                // If newView is not a TabContentView, a null entry is stored; PushView then finds
                // no previous view and does nothing until ReplaceView is called with a
                // TabContentView.
                _internalNavigation.Add(newView as TabContentView);
                if (newView is TabContentView tabContent)
                {
                    ((PageViewModelBase)tabContent.BindingContext).OnNavigationCompleted();
                    tabContent.OnAppearing();
                }

                // Collection runs only when old views were actually released.
                if (shouldUpdateGC)
                {
                    GC.Collect(0, GCCollectionMode.Optimized, false);
                    GC.Collect(GC.MaxGeneration, GCCollectionMode.Optimized, false);
                }
            }, false);
        }

        public void PushView(TabContentView newTabContentView)
        {
            // Only PushView checks this flag; PopView and PopToRoot run regardless of it.
            if (_isNavigating)
            {
                return;
            }
            
            _isNavigating = true;
            TabContentView previousTabContentView = null;

            if (_internalNavigation != null && _internalNavigation.Count > 0)
            {
                previousTabContentView = _internalNavigation.Last();
            }

            // A push needs an existing root: with an empty stack the flag is reset and the new
            // view is not added.
            if (previousTabContentView == null)
            {
                _isNavigating = false;
                return;
            }

            // The view joins the stack before the queued UI work runs, so a PopView queued
            // afterwards already sees it.
            _internalNavigation.Add(newTabContentView);
            ThreadHelper.InvokeOnUIThread(async () =>
            {
                if (previousTabContentView != null && GridContentView != null && newTabContentView != null)
                {
                    previousTabContentView.OnDisappearing(true);

                    // The new view starts one control width to the right: with Width 400 it moves
                    // from x 400 to 0 while the previous view drifts to -50, both over 350 ms.
                    newTabContentView.TranslationX = Width;
                    // Inserting at Count appends the view, so it is drawn above the previous one.
                    GridContentView.Children.Insert(GridContentView.Children.Count, newTabContentView);

                    newTabContentView.OnAppearing();

                    var animations = new List<Task>();
                    if (previousTabContentView != null)
                    {
                        animations.Add(previousTabContentView.TranslateTo(-50, 0, Convert.ToUInt32(TransitionDurationMilliseconds), Easing.CubicOut));
                    }

                    animations.Add(newTabContentView.TranslateTo(0, 0, Convert.ToUInt32(TransitionDurationMilliseconds), Easing.CubicOut));
                    await Task.WhenAll(animations);
                }

                // The flag is released only 350 ms after the animations end, so a second push
                // inside that window is dropped.
                var additionalTask = new Action(async () =>
                {
                    await Task.Delay(TransitionDurationMilliseconds);
                    _isNavigating = false;
                });

                ThreadHelper.InvokeOnUIThread(additionalTask, true);

                // Unlike ReplaceView, a binding context that is not a PageViewModelBase is
                // tolerated here.
                var pageDataContext = newTabContentView.BindingContext as PageViewModelBase;
                if (pageDataContext != null)
                {
                    pageDataContext.OnNavigationCompleted();
                }
            }, false);
        }

        public void PopView()
        {
            ThreadHelper.InvokeOnUIThread(async () =>
            {
                // Popping an empty stack does nothing.
                var currentView = _internalNavigation.LastOrDefault();

                if (currentView == null)
                {
                    return;
                }

                _internalNavigation.Remove(currentView);
                currentView.OnDisappearing(false);

                List<Task> animations = new List<Task>();

                // The view underneath slides back from -50 to 0. This branch assumes
                // CurrentTabInfo is set, and it drops the last navigation link so the links track
                // the stack.
                if (_internalNavigation.Count > 0)
                {
                    View previousTabContentView = _internalNavigation.Last();
                    animations.Add(previousTabContentView.TranslateTo(0, 0, Convert.ToUInt32(TransitionDurationMilliseconds), Easing.CubicOut));

                    var currentModalPage = CurrentTabInfo.NavigationLinks.LastOrDefault();
                    if (currentModalPage != null)
                    {
                        CurrentTabInfo.NavigationLinks.Remove(currentModalPage);
                    }
                    (previousTabContentView as TabContentView)?.OnAppearing();
                }
                else if (CurrentTabInfo != null && CurrentTabInfo.NavigationLinks.Any())
                {
                    CurrentTabInfo.NavigationLinks.RemoveAt(CurrentTabInfo.NavigationLinks.Count - 1);
                    DependencyService.Get<NavigationService>().ReplaceViewFromTabControl(CurrentTabInfo, true);
                }

                // The outgoing view slides right by a full width, at the same time as the reveal.
                animations.Add(currentView.TranslateTo(Width, 0, Convert.ToUInt32(TransitionDurationMilliseconds), Easing.CubicOut));

                await Task.WhenAll(animations);

                // Removal and disposal wait for the animations so the view stays visible while it
                // slides out.
                GridContentView.Children.Remove(currentView);
                currentView?.Dispose();

                GC.Collect(0, GCCollectionMode.Optimized, false);
                GC.Collect(GC.MaxGeneration, GCCollectionMode.Optimized, false);
            }, false);
        }

        public void PopToRoot()
        {
            // Starting at 1 keeps the root. For the stack [A,B,C,D], B and C leave the grid at
            // once without animation, and D gets OnDisappearing and is animated out in the queued
            // block. With one entry or none, nothing happens.
            for (int i = 1; i < _internalNavigation.Count; ++i)
            {
                if (i == _internalNavigation.Count - 1)
                {
                    var currentView = _internalNavigation[i];
                    currentView?.OnDisappearing(false);

                    ThreadHelper.InvokeOnUIThread(async () =>
                    {
                        var firstView = _internalNavigation.First();

                        // The steps run one after another: A returns to 0 and appears, and only
                        // then does D slide out.
                        await firstView.TranslateTo(0, 0, Convert.ToUInt32(TransitionDurationMilliseconds), Easing.CubicOut);
                        firstView?.OnAppearing();

                        await currentView.TranslateTo(Width, 0, Convert.ToUInt32(TransitionDurationMilliseconds), Easing.CubicOut);
                        GridContentView.Children.Remove(currentView);

                        // Every non-root view, including those already taken out of the grid, is
                        // disposed here.
                        foreach (var view in _internalNavigation.Skip(1))
                        {
                            view?.Dispose();
                        }

                        // The stack is reset only inside the UI callback, so until that callback
                        // runs the list still holds the removed views.
                        var currentRootPage = _internalNavigation.First();
                        _internalNavigation.Clear();
                        _internalNavigation.Add(currentRootPage);
                    }, false);
                }
                else
                {
                    var tabContentView = _internalNavigation[i];
                    tabContentView?.OnDisappearing(false);
                    GridContentView.Children.Remove(tabContentView);
                }
            }
        }

        /// <summary>
        /// Removes a view from any position, with no animation and no appearing or disappearing
        /// callbacks; view must be non-null because Dispose is called on it.
        /// </summary>
        public void RemoveView(TabContentView view)
        {
            _internalNavigation.Remove(view);
            GridContentView.Children.Remove(view);
            view.Dispose();
            view = null;

            GC.Collect(0, GCCollectionMode.Optimized, false);
        }

        /// <summary>
        /// The live list is returned with the root first, so callers see later pushes and pops.
        /// </summary>
        public IEnumerable<TabContentView> GetViews()
        {
            return _internalNavigation;
        }

#region AnimateAddToList

        /// <summary>
        /// Created on first use and kept as a child of this grid, then hidden between runs.
        /// </summary>
        private Image _addToListeMemoOverlay;

        /// <summary>
        /// Derived classes supply the target; with the base null the animation is skipped.
        /// </summary>
        protected virtual VisualElement GetListeMemoButton() => null;

        public void AnimateAddToListeMemo(Point originatorAbsoluteLocation)
        {
            var button = GetListeMemoButton();
            if (button == null)
            {
                return;
            }

            ThreadHelper.InvokeOnUIThread(() =>
            {
                if (_addToListeMemoOverlay == null)
                {
                    _addToListeMemoOverlay = new Image()
                    {
                        Source = "pastille_plus_cta",
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.Center
                    };

                    // Spanning every row and column centers the overlay in the grid, and that
                    // center is the origin its translations are measured from.
                    Grid.SetRow(_addToListeMemoOverlay, 0);

                    if (RowDefinitions.Count > 1)
                    {
                        Grid.SetRowSpan(_addToListeMemoOverlay, RowDefinitions.Count);
                    }

                    Grid.SetColumn(_addToListeMemoOverlay, 0);

                    if (ColumnDefinitions.Count > 1)
                    {
                        Grid.SetColumnSpan(_addToListeMemoOverlay, ColumnDefinitions.Count);
                    }

                    Children.Add(_addToListeMemoOverlay);
                }

                uint animationLength = 280;
                var easing = Easing.SpringIn;
                _addToListeMemoOverlay.Opacity = 0.8;
                _addToListeMemoOverlay.IsVisible = true;
                // For an overlay center of (200,400) and an originator at (50,100), translation
                // starts at (-150,-300); for a button center of (350,780) it animates to
                // (150,380).
                var pixelOrigin = _addToListeMemoOverlay.GetAbsoluteCenterLocation();
                var pixelDestination = button.GetAbsoluteCenterLocation();
                _addToListeMemoOverlay.TranslationX = originatorAbsoluteLocation.X - pixelOrigin.X;
                _addToListeMemoOverlay.TranslationY = originatorAbsoluteLocation.Y - pixelOrigin.Y;

                var animation = new Animation();
                var translationXAnimation = new Animation(d => _addToListeMemoOverlay.TranslationX = d, _addToListeMemoOverlay.TranslationX, pixelDestination.X - pixelOrigin.X, easing);
                var translationYAnimation = new Animation(d => _addToListeMemoOverlay.TranslationY = d, _addToListeMemoOverlay.TranslationY, pixelDestination.Y - pixelOrigin.Y, easing);
                // Scale goes from 1 to 0.3 and opacity from 0.8 to 0.3, with all four parts
                // running over the full 280 ms.
                var scaleAnimation = new Animation(d => _addToListeMemoOverlay.Scale = d, 1, 0.3, easing);
                var fadeAnimation = new Animation(d => _addToListeMemoOverlay.Opacity = d, _addToListeMemoOverlay.Opacity, 0.3, easing);

                animation.Add(0, 1, translationXAnimation);
                animation.Add(0, 1, translationYAnimation);
                animation.Add(0, 1, scaleAnimation);
                animation.Add(0, 1, fadeAnimation);

                animation.Commit(_addToListeMemoOverlay, "moveToList", length: animationLength, finished: (d, b) =>
                {
                    // The overlay is reset to center, full scale and hidden so the next call
                    // starts clean. The button then pulses to 1.2 and back with SinOut, and each
                    // half lasts 280/3 = 93 ms under integer division.
                    _addToListeMemoOverlay.IsVisible = false;
                    _addToListeMemoOverlay.TranslationX = 0;
                    _addToListeMemoOverlay.TranslationY = 0;
                    _addToListeMemoOverlay.Scale = 1;
                    easing = Easing.SinOut;
                    animationLength = animationLength / 3;

                    ThreadHelper.InvokeOnUIThread(async () =>
                    {
                        await button.ScaleTo(1.2, animationLength, easing);
                        await button.ScaleTo(1, animationLength, easing);
                    }, false);
                });
            }, false);
        }

#endregion
    }
}
