using Xamarin.Forms;

namespace Bill.Controls.Navigation
{
    /// <summary>
    /// A tab's root screen built as a page (the Views/ screens: ContentPageBase) shown in the tab
    /// control, which holds only tab views: the page's content, with its navbar (title, subtitle,
    /// colour, buttons) followed from the page but without a pushed page's back arrow, and the
    /// page's view model. The page itself stays the one the app registers, so a push of its view
    /// model still opens the page.
    /// </summary>
    public class TabContentPageView : TabContentView
    {
        private PageExtended _page;

        public TabContentPageView(PageExtended page)
        {
            _page = page;
            var navButtons = page.CustomNavigationButtons;
            var content = page.Content;
            // The page's own navbar template and content let go of what this view shows.
            page.ControlTemplate = null;
            page.CustomNavigationButtons = null;
            page.Content = null;

            NavBarVisible = !page.IsNavBarHidden && page.NavBarVisible;
            SetBinding(TitleProperty, new Binding(nameof(Page.Title), source: page));
            SetBinding(SubTitleProperty, new Binding(nameof(PageExtended.SubTitle), source: page));
            // A tab's root has nothing to go back to: no back arrow (HasBackButton stays false), as on the tab views.
            SetBinding(NavBarBackgroundColorProperty, new Binding(nameof(PageExtended.NavBarBackgroundColor), source: page));
            SetBinding(IsNavBarShadowEnabledProperty, new Binding(nameof(PageExtended.IsNavBarShadowEnabled), source: page));
            SetBinding(TapOnNavbarCommandProperty, new Binding(nameof(PageExtended.TapOnNavbarCommand), source: page));
            SetBinding(BackCommandOverrideProperty, new Binding(nameof(PageExtended.BackCommandOverride), source: page));
            SetBinding(BackgroundColorProperty, new Binding(nameof(BackgroundColor), source: page));
            NavButtons = navButtons;
            BindingContext = page.BindingContext;
            Content = content;
            (page as ContentPageBase)?.AddSubTitleCustomView(NavView);
        }

        /// <summary>
        /// The tab view itself when the view is one, else the page in a TabContentPageView.
        /// </summary>
        public static TabContentView For(VisualElement view)
        {
            return view as TabContentView ?? new TabContentPageView((PageExtended)view);
        }

        /// <summary>
        /// The screen's name in the navigation history is the page's.
        /// </summary>
        public override string ToString() => _page?.ToString() ?? base.ToString();

        public override void Dispose()
        {
            base.Dispose();
            _page?.Dispose();
            if (_page != null)
            {
                _page.BindingContext = null;
            }
            _page = null;
        }
    }
}
