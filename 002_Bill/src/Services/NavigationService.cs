using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Controls.Navigation;
using Bill.Business.Core;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Models.Magasin;
using Bill.Business.Models.Magasin;
using Bill.Business.Models.Services;
using Bill.Business.Services.Statistics;
using Bill.UI.ModeNormal;
using Bill.UI.OnBoarding;
using Bill.UI.Scan;
using Bill.UI.TabControl;
using Bill.ViewModels.Scan;
using Bill.ViewModels.WebContent;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Bill.Business.Utils.Helpers;
using Bill.Business.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.Services
{
    /// <summary>
    /// Keeps the navigation state for the app's screens. _currentTabControl is re-captured whenever
    /// a page with a tab control is pushed, appears or is passed to InitializeInternalNav, so the
    /// field always refers to the latest such page seen.
    /// </summary>
    public class NavigationService
    {
        /// <summary>
        /// Default pushes the page and hooks Page_AppearingAsync. DoNotNavigate only hooks
        /// Page_AppearingAsync, leaving the page to be shown by other means.
        /// RemoveCurrentFromNavigationStack pushes the page, then removes and disposes the page
        /// that was on top; in that case the handler is not hooked and the animated flag is not
        /// passed.
        /// </summary>
        public enum NavigationOptions {
            Default = 0,
            DoNotNavigate,
            RemoveCurrentFromNavigationStack
        }

        /// <summary>
        /// Cache key under which SaveLastNavigation stores the current screen id and from which
        /// GetLastNavigation reads it back.
        /// </summary>
        const string LastNavigationKey = "LastNav";

        /// <summary>
        /// CreateViewModelFromLink strips both prefixes with string.Replace, so they are removed
        /// wherever they occur in a link, not only at its start.
        /// </summary>
        public const string IxneliaUrlScheme = "tormeliaheyo://";
        public const string IxneliaHttpsUrlScheme = "https://links.example/LienExterne/";

        /// <summary>
        /// When true, ReplaceViewFromTabControl reopens a tab on the screen of its last saved link
        /// when switching to it from another tab, instead of on its root screen.
        /// </summary>
        internal bool ActivatePersistentTabNavigation { get; set; }

        /// <summary>
        /// INavigation of the NavigationPage set as MainPage by NavigateToPageRoot; it is replaced
        /// on each new root, which drops the previous page stack.
        /// </summary>
        INavigation _navigation;
        TabControlBase _currentTabControl;
        /// <summary>
        /// Type of the visible page of the tracked top modal, or null when no modal is tracked.
        /// NavigateToModal stores the inner page's type, while PopModal stores NavigationPage when
        /// the remaining top modal is a wrapper.
        /// </summary>
        private Type _currentModalType;
        
        /// <summary>
        /// Screen ids are the ToString() of a page or view. After a pop, the previous id is passed
        /// back into SaveLastNavigation so that current and previous trade places.
        /// </summary>
        private string _currentNavigationPageId;
        private Object _previousNavigationPageId;

        public TabControlBase GetCurrentTabControl()
        {
            return _currentTabControl;
        }

        /// <summary>
        /// The checks run from the innermost context outward. For example, a tab holding two views
        /// gives true at once, while a lone root tab view with no links, no modal, no popup and a
        /// page stack of one page gives false.
        /// </summary>
        public bool CanGoBack {
            get {
                if(_navigation?.NavigationStack == null)
                {
                    return false;
                }

                if(_currentTabControl != null)
                {
                    if((_currentTabControl.GetViews() != null && _currentTabControl.GetViews().Count() > 1)
                        || (_currentTabControl.CurrentTabInfo?.NavigationLinks != null &&
                            _currentTabControl.CurrentTabInfo.NavigationLinks.Count > 0))
                    {
                        return true;
                    }
                }

                if(_currentModalType != null)
                {
                    return true;
                }
                
                if(CurrentPopup != null)
                {
                    return true;
                }

                // A page stack with zero pages also gives true, since only a count of exactly one
                // means there is nothing left to pop.
                return _navigation.NavigationStack.Count != 1;
            }
        }

        /// <summary>
        /// Counts the views of the current tab, not the pages of the page stack, and needs
        /// _currentTabControl to be set.
        /// </summary>
        public int GetNavigationStackCount {
            get { return _currentTabControl.GetViews().Count(); }
        }

        public bool IsCurrentModal {
            get { return _currentModalType != null; }
        }
        public bool CurrentModalIsNavigationPage {
            get { return _navigation.ModalStack.Count != 0 && _navigation.ModalStack.Last() is NavigationPage; }
        }

        /// <summary>
        /// True when the wrapper around the top modal holds more than one page, so that
        /// PopBackInNavigationPageAsync would still leave a page inside the modal.
        /// </summary>
        public bool CurrentModalNavigationIsNotLast {
            get
            {
                return _navigation.ModalStack.Count != 0 && _navigation.ModalStack.Last() is NavigationPage &&
                       ((NavigationPage)_navigation.ModalStack.Last()).Navigation.NavigationStack.Count > 1;
            }
        }

        public bool IsPopinDisplayed {
            get { return CurrentPopup != null; }
        }

        /// <summary>
        /// Top of the Rg.Plugins.Popup stack, or null when no popup is shown.
        /// </summary>
        public Rg.Plugins.Popup.Pages.PopupPage CurrentPopup
        {
            get
            {
                return Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.LastOrDefault();
            }
        }

        internal void InitializeTabNavigation(TabControlBase tabControl)
        {
            _currentTabControl = tabControl;
        }

        /// <summary>
        /// The top modal must be a NavigationPage, because both this method and
        /// CallOnDisappearingForNavigationPageModal cast it. The covered page's view model is told
        /// it disappears before the inner pop; _currentModalType is not changed and the popped page
        /// is not disposed.
        /// </summary>
        public Task PopBackInNavigationPageAsync()
        {
            CallOnDisappearingForNavigationPageModal();

            return ((NavigationPage) _navigation.ModalStack.Last()).Navigation.PopAsync();
        }

        public Xamarin.Forms.Page Peek()
        {
            return _navigation?.NavigationStack?.LastOrDefault();
        }

        /// <summary>
        /// Unlike the overload that takes a view model instance, this one skips the maintenance
        /// check. It returns the view model that the ViewFactory bound to the new page.
        /// </summary>
        public async Task<TViewModel> PushAsync<TViewModel>(NavigationOptions options = NavigationOptions.Default)
            where TViewModel : PageViewModelBase, new() {
            var viewFactory = DependencyService.Get<ViewFactory>();
            var page = viewFactory.GetView<TViewModel>();
            await NavigateToPageAsync(page, options);
            return (TViewModel)page.BindingContext;
        }

        public Task PushAsync(PageViewModelBase viewModel, NavigationOptions options = NavigationOptions.Default) {
            // A view model whose service is in maintenance shows the maintenance alert, and
            // nothing is pushed.
            if (IsServiceInMaintenance(viewModel))
            {
                return Task.CompletedTask;
            }
            var view = DependencyService.Get<ViewFactory>().GetView(viewModel);
            return NavigateToPageAsync(view, options);
        }

        /// <summary>
        /// The page is built by the ViewFactory from the view model type, again with no maintenance
        /// check.
        /// </summary>
        public Task PushAsync(System.Type viewmodelType, NavigationOptions options = NavigationOptions.Default) {
            var page = DependencyService.Get<ViewFactory>().GetFromType<Xamarin.Forms.Page>(viewmodelType);
            return NavigateToPageAsync(page, options);
        }

        public Task PushAsync(Xamarin.Forms.Page view, NavigationOptions options = NavigationOptions.Default, bool animated = true) {
            return NavigateToPageAsync(view, options, animated);
        }

        /// <summary>
        /// Opens the screen of TViewModel where its view belongs: a tab view in the current tab, a
        /// modal view (or isModal) as a modal, a page on the page stack. See Push(PageViewModelBase).
        /// </summary>
        public void Push<TViewModel>(bool isAnimated = true, bool updatePrevious = false, bool isModal = false,
            bool useCloseAnimation = true, bool keepCurrentPage = true, bool generateOnBackupStack = true)
            where TViewModel : PageViewModelBase, new()
        {
            Push(new TViewModel(), isAnimated, updatePrevious, isModal, useCloseAnimation, keepCurrentPage, generateOnBackupStack);
        }

        /// <summary>
        /// updatePrevious (or keepCurrentPage false) drops the screen being left from its stack
        /// once the new one is on, so back skips it. generateOnBackupStack false keeps the new tab
        /// view out of the tab's link history. The push is animated only with isAnimated and
        /// useCloseAnimation.
        /// </summary>
        public void Push(PageViewModelBase viewModel, bool isAnimated = true, bool updatePrevious = false, bool isModal = false,
            bool useCloseAnimation = true, bool keepCurrentPage = true, bool generateOnBackupStack = true)
        {
            if (IsServiceInMaintenance(viewModel))
            {
                return;
            }

            // The kind of element the ViewFactory returns chooses the destination: the current tab
            // for a TabContentView, the modal stack for a PageModal (or for a PageExtended when
            // isModal), and the page stack for any other Page.
            var animated = isAnimated && useCloseAnimation;
            var dropCurrent = updatePrevious || !keepCurrentPage;
            var view = DependencyService.Get<ViewFactory>().Get<VisualElement>(viewModel);

            if (view is TabContentView tabContentView && !isModal)
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    // The views are copied before the push so that views.Last() is still the view
                    // being left after PushViewFromTabControl has added the new one.
                    var views = _currentTabControl.GetViews().ToList();
                    var links = _currentTabControl.CurrentTabInfo?.NavigationLinks;
                    // The tab's root view is never dropped. The dropped view's link goes with it
                    // when every pushed view has its link.
                    var dropPrevious = dropCurrent && views.Count > 1;
                    // Example: a root view plus two pushed views with two links gives 2 == 3 - 1,
                    // so the link leaves together with the view. If one of those views was pushed
                    // with generateOnBackupStack false, only one link exists, 1 != 2, and the
                    // links are left as they are.
                    var previousHasLink = links != null && links.Count > 0 && links.Count == views.Count - 1;

                    PushViewFromTabControl(tabContentView);

                    // The old view is removed only when the new view is actually on the tab's
                    // stack after the push, so a push that did not take never strips the screen
                    // being left.
                    if (dropPrevious && _currentTabControl.GetViews().Contains(tabContentView))
                    {
                        _currentTabControl.RemoveView(views.Last());
                        if (previousHasLink)
                        {
                            links.RemoveAt(links.Count - 1);
                        }
                    }

                    // The link is appended after any removal, so the link that gets removed is
                    // always that of the dropped view and never the new one.
                    if (generateOnBackupStack)
                    {
                        SavePushState(viewModel.GetType(), viewModel.Parameters);
                    }
                });
            }
            else if (view is PageModal || (isModal && view is PageExtended))
            {
                // A PageModal always opens as a modal, whatever isModal says. A TabContentView
                // with isModal set is not a PageExtended, so it falls through to the Page test.
                NavigateToModal((PageExtended)view, false, animated);
            }
            else if (view is Xamarin.Forms.Page page)
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    // dropCurrent becomes RemoveCurrentFromNavigationStack, which removes and
                    // disposes the page being left once the new page has been pushed.
                    NavigateToPageAsync(page, dropCurrent ? NavigationOptions.RemoveCurrentFromNavigationStack : NavigationOptions.Default, animated).FireAndForget();
                });
            }
        }

        /// <summary>
        /// Pushes a page that is already built on the page stack.
        /// </summary>
        public void Push(Xamarin.Forms.Page page, bool isAnimated = true)
        {
            ThreadHelper.InvokeOnUIThread(() =>
            {
                NavigateToPageAsync(page, NavigationOptions.Default, isAnimated).FireAndForget();
            });
        }

        /// <summary>
        /// Goes one screen back: off a page pushed over the tabs, else in the current tab, else out of
        /// the open modal, else off the page stack.
        /// </summary>
        public void Pop(bool isAnimated = true)
        {
            // A page pushed over the tabs (no modal open) is what the user sees: it goes first.
            if (_currentModalType == null && _navigation?.NavigationStack.Count > 1)
            {
                ThreadHelper.InvokeOnUIThread(() => PopAsync(isAnimated).FireAndForget());
            }
            else if (HasViewFromTabControl())
            {
                // This branch runs only when the tab holds more than one view and no modal or
                // popup is shown. An open popup is never closed here; it only stops the tab branch
                // from running.
                PopViewFromTabControl();
            }
            else if (_currentModalType != null)
            {
                // Only the top modal is popped, and _currentModalType then follows whatever modal
                // remains.
                PopModal(animated: isAnimated);
            }
            else
            {
                // PopAsync returns without doing anything when only the root page is left.
                ThreadHelper.InvokeOnUIThread(() => PopAsync(isAnimated).FireAndForget());
            }
        }

        /// <summary>
        /// Pops the top page of the page stack (the root stays) and disposes it.
        /// </summary>
        public async Task PopAsync(bool isAnimated = true)
        {
            if (_navigation == null || _navigation.NavigationStack.Count <= 1)
            {
                return;
            }

            var page = await _navigation.PopAsync(isAnimated);
            // The page now on top becomes the current screen id before the popped page is
            // disposed.
            SaveLastNavigation(_navigation.NavigationStack.LastOrDefault());
            DisposePage(page);
        }

        /// <summary>
        /// Back to the first screen: of the current tab when it has more than one, else of the
        /// page stack.
        /// </summary>
        public void PopToRoot()
        {
            if (HasViewFromTabControl())
            {
                // The tab's link history is emptied together with its views, so a later tab switch
                // cannot reopen a dropped screen.
                _currentTabControl.CurrentTabInfo?.NavigationLinks.Clear();
                PopToRootInTabControl();
            }
            else
            {
                ThreadHelper.InvokeOnUIThread(() => PopToRootAsync().FireAndForget());
            }
        }

        /// <summary>
        /// Shows the tab (its saved screen, or its root when it is already the current tab) and
        /// tells the tab bar. The swap of tab views is immediate; isAnimated is for the callers
        /// that open a screen right after.
        /// </summary>
        public void SelectTab(TabInfo tab, bool isAnimated = false)
        {
            // Tabs.None and a missing tab control are ignored, so nothing is closed and no message
            // is sent.
            if (tab == null || tab == Tabs.None || _currentTabControl == null)
            {
                return;
            }

            ThreadHelper.InvokeOnUIThread(() =>
            {
                // Closes what covers the tabs, so the chosen tab is what the user sees.
                if (_currentModalType != null)
                {
                    // clearPopupStack true pops every modal, not just the top one.
                    PopModal(true, isAnimated);
                }

                // The tab bar is told before the view is swapped, so its selection is already on
                // the new tab when the tab content changes.
                Messenger.Default.Send(new CurrentTabPageChangedMsg { Tab = tab });
                ReplaceViewFromTabControl(tab);
            });
        }

        /// <summary>
        /// Drops the screens pushed in the tab: the current tab shows its root screen, another tab
        /// shows it when next selected.
        /// </summary>
        public void PopToRootTab(TabInfo tab)
        {
            if (_currentTabControl == null)
            {
                return;
            }

            // Another tab only loses its links here. When it is next selected,
            // ReplaceViewFromTabControl finds no links and builds it from its RootLink.
            tab.NavigationLinks.Clear();
            if (_currentTabControl.CurrentTabInfo == tab)
            {
                ThreadHelper.InvokeOnUIThread(PopToRootInTabControl);
            }
        }

        /// <summary>
        /// Pops screens until the one of TViewModel is on top (in the current tab, else in the
        /// open modal's navigation page, else on the page stack). Nothing is popped when no such
        /// screen is below.
        /// </summary>
        public async Task PopUntilPageIsReachedAsync<TViewModel>() where TViewModel : PageViewModelBase
        {
            // The tab branch runs only when no modal is tracked and a view of TViewModel is
            // already in the current tab, so the loop below always stops.
            if (_currentModalType == null && _currentTabControl != null
                && _currentTabControl.GetViews().Any(view => view.BindingContext is TViewModel))
            {
                while (!(_currentTabControl.GetViews().Last().BindingContext is TViewModel))
                {
                    var top = _currentTabControl.GetViews().Last();
                    // Each removed view is told that it disappears and loses the last link.
                    // Removing LastOrDefault from an empty list removes nothing, and tab views are
                    // not disposed.
                    top.OnDisappearing(false);
                    _currentTabControl.RemoveView(top);
                    _currentTabControl.CurrentTabInfo?.NavigationLinks.Remove(_currentTabControl.CurrentTabInfo.NavigationLinks.LastOrDefault());
                }

                // The view that has been reached is told it appears again, because no page event
                // fires for tab views.
                _currentTabControl.GetViews().Last().OnAppearing();
                return;
            }

            // Inside a modal NavigationPage the search runs on that wrapper's own stack instead of
            // the main one.
            var navigation = _navigation;
            if (CurrentModalIsNavigationPage)
            {
                navigation = ((NavigationPage)_navigation.ModalStack.Last()).Navigation;
            }

            if (navigation == null || !navigation.NavigationStack.Any(page => page.BindingContext is TViewModel))
            {
                return;
            }

            // The pages between are removed at once; only the last pop is shown.
            while (navigation.NavigationStack.Count > 2 && !(navigation.NavigationStack[navigation.NavigationStack.Count - 2].BindingContext is TViewModel))
            {
                var page = navigation.NavigationStack[navigation.NavigationStack.Count - 2];
                navigation.RemovePage(page);
                DisposePage(page);
            }

            if (!(navigation.NavigationStack.Last().BindingContext is TViewModel))
            {
                DisposePage(await navigation.PopAsync());
            }
        }

        /// <summary>
        /// Makes the tab host the app's root page and shows the home tab.
        /// </summary>
        public void DisplayMainTabs()
        {
            ThreadHelper.InvokeOnUIThread(() =>
            {
                // PushRoot replaces the MainPage and captures the new tab control before the home
                // tab is filled in. If Accueil is already the current tab with no links,
                // ReplaceViewFromTabControl leaves the view as it is.
                PushRoot<MainTabControlViewModel>();
                Messenger.Default.Send(new CurrentTabPageChangedMsg { Tab = Tabs.Accueil });
                ReplaceViewFromTabControl(Tabs.Accueil);
            });
        }

        /// <summary>
        /// Makes the onboarding the app's root page (first start, or a reset of the app).
        /// </summary>
        public void DisplayOnBoarding()
        {
            ThreadHelper.InvokeOnUIThread(() =>
            {
                PushRoot<OnBoardingPresentationViewModel>();
            });
        }

        /// <summary>
        /// Builds the page of TViewModel, makes it the root of a new page stack and returns its
        /// bound view model.
        /// </summary>
        public TViewModel PushRoot<TViewModel>() where TViewModel : PageViewModelBase, new()
        {
            var page = DependencyService.Get<ViewFactory>().GetView<TViewModel>();
            NavigateToPageRoot(page);
            return (TViewModel)page.BindingContext;
        }

        private void NavigateToPageRoot(Xamarin.Forms.Page page)
        {
            NavigationPage.SetHasNavigationBar(page, false);
            NavigationPage.SetHasBackButton(page, false);

            if (page is PageWithTabControl pageWithTabControl)
            {
                // The tab control must be the first child of the page's Content layout; the same
                // cast is repeated in the other places that capture it.
                _currentTabControl = (TabControlBase)((Layout<View>)pageWithTabControl.Content).Children[0];
            }

            // The old MainPage is disposed only after the new NavigationPage has replaced it.
            var previousMainPage = Xamarin.Forms.Application.Current.MainPage;

            // The handler unhooks itself after it first fires, so OnNavigationCompleted runs once
            // for this root page.
            page.Appearing += Page_AppearingAsync;
            var navigationPage = new Xamarin.Forms.NavigationPage(page);
            navigationPage.SetValue(NavigationPage.BarTextColorProperty, Xamarin.Forms.Color.White);
            _navigation = navigationPage.Navigation;
            Xamarin.Forms.Application.Current.MainPage = navigationPage;

            DisposePage(previousMainPage);
        }



        private async Task NavigateToPageAsync(Xamarin.Forms.Page page, NavigationOptions options, bool animated = true)
        {
            // The id is saved before the push, including for DoNotNavigate, where the page is not
            // pushed here at all.
            SaveLastNavigation(page);
            NavigationPage.SetHasNavigationBar(page, false);
            NavigationPage.SetHasBackButton(page, false);
            if (page is PageWithTabControl pageWithTabControl)
            {
                _currentTabControl = (TabControlBase)((Layout<View>)pageWithTabControl.Content).Children[0];
            }

            // A PageModal pushed while the top modal is a NavigationPage goes inside that modal's
            // stack, and the main stack is left unchanged.
            if (page is PageModal pageModal && _navigation.ModalStack.LastOrDefault() is NavigationPage)
            {
                var navigationModalPage = (NavigationPage)_navigation.ModalStack.Last();
                pageModal.Appearing += Page_AppearingAsync;

                // The modal type and the tab control's CurrentModalPage are updated so that Pop
                // and PopModal treat the inner page as the current modal.
                _currentModalType = pageModal.GetType();

                // This must run before the push, while the wrapper's CurrentPage is still the page
                // being covered.
                CallOnDisappearingForNavigationPageModal();
                var lastPage = navigationModalPage.Navigation.NavigationStack.LastOrDefault();
                await navigationModalPage.Navigation.PushAsync(pageModal);
                _currentTabControl.CurrentModalPage = pageModal;
                // In this modal branch the replaced page is removed from the wrapper's stack
                // without going through DisposePage.
                if (options == NavigationOptions.RemoveCurrentFromNavigationStack && lastPage != null)
                {
                    navigationModalPage.Navigation.RemovePage(lastPage);
                }

                return;
            }

            switch (options) {
                case NavigationOptions.RemoveCurrentFromNavigationStack:
                    // The top page is read before the push, because afterwards the top is the new
                    // page.
                    var lastPage = _navigation.NavigationStack.LastOrDefault();
                    await _navigation.PushAsync(page);
                    if (lastPage != null)
                    {
                        _navigation.RemovePage(lastPage);
                        DisposePage(lastPage);
                    }
                    break;
                case NavigationOptions.Default:
                    page.Appearing += Page_AppearingAsync;
                    await _navigation.PushAsync(page, animated);
                    break;
                case NavigationOptions.DoNotNavigate:
                    page.Appearing += Page_AppearingAsync;
                    break;
            }
        }

        /// <summary>
        /// Calls OnDisappearing(false) on the view model of the page shown inside the top modal
        /// NavigationPage; the top modal must be a NavigationPage.
        /// </summary>
        private void CallOnDisappearingForNavigationPageModal()
        {
            var navigationPage = (NavigationPage)_navigation.ModalStack.Last();
            ((PageViewModelBase)navigationPage.CurrentPage.BindingContext).OnDisappearing(false);
        }

        /// <summary>
        /// Hooked on each pushed page, this handler removes itself so it runs once per hook. After
        /// a 200 ms wait it calls OnNavigationCompleted, and a tab host page that appears again
        /// becomes the current tab control.
        /// </summary>
        private async void Page_AppearingAsync(object sender, EventArgs e)
        {
            var page = (Xamarin.Forms.Page)sender;
            if (page is PageWithTabControl pageWithTabControl)
            {
                _currentTabControl = (TabControlBase)((Layout<View>)pageWithTabControl.Content).Children[0];
            }

            page.Appearing -= Page_AppearingAsync;
            
            await Task.Delay(200);
            ((PageViewModelBase)page.BindingContext).OnNavigationCompleted();
        }

        public void InitializeInternalNav(Xamarin.Forms.Page page)
        {
            if (page is PageWithTabControl pageWithTabControl)
            {
                _currentTabControl = (TabControlBase)((Layout<View>)pageWithTabControl.Content).Children[0];
            }
        }

        /// <summary>
        /// Pops to the root of the main stack without disposing the removed pages or updating the
        /// saved screen id.
        /// </summary>
        public Task PopToRootAsync()
        {
            return _navigation.PopToRootAsync();
        }
        
        /// <summary>
        /// Pages that do not implement IDisposable, and null, are skipped.
        /// </summary>
        private void DisposePage(Xamarin.Forms.Page page)
        {
            if (page == null)
            {
                return;
            }
            (page as IDisposable)?.Dispose();
        }

        /// <summary>
        /// The whole body runs on the UI thread inside a try block, and an exception is logged
        /// rather than passed to the caller. actionAnimationFinish runs only after the pops and the
        /// bookkeeping have finished.
        /// </summary>
        public void PopModal(bool clearPopupStack = false, bool animated = true, Action actionAnimationFinish = null)
        {
            ThreadHelper.InvokeOnUIThread(async () => {
                try {
                    if (clearPopupStack) {
                        // With clearPopupStack, Count - 1 modals are popped without animation and
                        // the last one with the animated flag. Example: with 3 modals the loop
                        // runs for i = 2 and i = 1, leaving one modal for the animated pop.
                        for (int i = _navigation.ModalStack.Count - 1; i > 0; i--) {
                            if (_navigation.ModalStack.Last() is NavigationPage) {
                                CallOnDisappearingForNavigationPageModal();
                            }

                            await _navigation.PopModalAsync(false);
                        }

                        await _navigation.PopModalAsync(animated);
                        _currentModalType = null;
                        _currentTabControl.CurrentModalPage = null;
                    } else {
                        if (_navigation.ModalStack.Last() is NavigationPage) {
                            CallOnDisappearingForNavigationPageModal();
                        }

                        await _navigation.PopModalAsync(animated);
                        // Tracking follows the modal that is now on top, using the inner
                        // CurrentPage when that modal is a NavigationPage.
                        if (_navigation.ModalStack.Any()) {
                            _currentModalType = _navigation.ModalStack.Last().GetType();
                            PageExtended pageToPop;
                            if (_currentModalType == typeof(NavigationPage)) {
                                pageToPop = (PageExtended)((NavigationPage)_navigation.ModalStack.Last()).CurrentPage;
                            } else {
                                pageToPop = (PageExtended)_navigation.ModalStack.Last();
                            }

                            _currentTabControl.CurrentModalPage = pageToPop;
                        } else {
                            _currentModalType = null;
                            _currentTabControl.CurrentModalPage = null;
                        }
                    }

                    // The status bar color is refreshed from whatever is shown now: the top
                    // modal's page (cast to PageModal), or else the top view of the tab.
                    if (_navigation.ModalStack.Any()) {
                        if (_navigation.ModalStack.Last() is NavigationPage navigationPage) {
                            ((PageModal)navigationPage.CurrentPage).UpddateStatusBarColor();
                        } else {
                            ((PageModal)_navigation.ModalStack.Last()).UpddateStatusBarColor();
                        }
                    } else if (GetTabControlStack().Any()) {
                        GetTabControlStack().Last().UpdateStatusBarColor();
                    }

                    // The previous screen id becomes current again, reversing the
                    // SaveLastNavigation of the push.
                    SaveLastNavigation(_previousNavigationPageId);
                    actionAnimationFinish?.Invoke();
                } catch (Exception e) {
                    Logger.WriteLog(e);
                }
            });
        }

        /// <summary>
        /// No maintenance check is done here, in contrast to the overload that takes a view model.
        /// </summary>
        public TViewModel PushModal<TViewModel>(bool animated = true, bool createNavigationPage = false) where TViewModel : PageViewModelBase, new() {
            var viewFactory = DependencyService.Get<ViewFactory>();

            var page = viewFactory.Get<PageExtended, TViewModel>();
            NavigateToModal(page, createNavigationPage, animated);
            return (TViewModel)page.BindingContext;
        }

        public void PushModal(PageViewModelBase viewModel, bool animated = true, bool createNavigationPage = false) {
            if (IsServiceInMaintenance(viewModel))
            {
                return;
            }

            var viewFactory = DependencyService.Get<ViewFactory>();

            var page = viewFactory.Get<PageExtended>(viewModel);
            NavigateToModal(page, createNavigationPage, animated);
        }

        /// <summary>
        /// Pages pushed this way do not set _currentModalType or CurrentModalPage, so Pop and
        /// CanGoBack do not treat them as tracked modals; PopExternalModalPage removes them.
        /// </summary>
        public void PushExternalModalPage(Xamarin.Forms.Page page, bool animated = true)
        {
            ThreadHelper.InvokeOnUIThread(() =>
            {
                _ = _navigation.PushModalAsync(page, animated);
            });
        }

        public void PopExternalModalPage(bool animated = true)
        {
            ThreadHelper.InvokeOnUIThread(() =>
            {
                _ = _navigation.PopModalAsync(animated);
            });
        }

        /// <summary>
        /// With createNavigationPage the page is wrapped so it can push further pages inside the
        /// modal; pageVisible is always the page the user sees, and pageToPush is what goes on the
        /// modal stack.
        /// </summary>
        private void NavigateToModal(PageExtended page, bool createNavigationPage, bool animated = true) {
            PageExtended pageVisible = null;
            Xamarin.Forms.Page pageToPush = null;

            if(createNavigationPage) {
                var modalNavigationPage = new NavigationPage(page);

                NavigationPage.SetHasNavigationBar(page, false);
                NavigationPage.SetHasBackButton(page, false);

                pageVisible = (PageExtended) modalNavigationPage.CurrentPage;
                pageToPush = modalNavigationPage;
            } else {
                pageVisible = page;
                pageToPush = page;
            }

            // When the visible page is of the same type as the tracked modal, nothing is pushed,
            // so opening the same modal screen twice in a row is ignored.
            if(_currentModalType != pageVisible.GetType()) {
                SaveLastNavigation(pageVisible);
                _currentModalType = pageVisible.GetType();
                // On met à jour le modal puis on fait le push pour que ça soit le bon modal concerné qui fasse le pop à la première navigation du modal
                _currentTabControl.CurrentModalPage = pageVisible;

                ThreadHelper.InvokeOnUIThread(async () =>
                {
                    // OnNavigationCompleted is called directly once the push finishes, because
                    // modals are not hooked to Page_AppearingAsync.
                    await _navigation.PushModalAsync(pageToPush, animated);
                    ((PageViewModelBase)(pageVisible.BindingContext)).OnNavigationCompleted();
                });
            }
        }

        public Task PushPopupAsync(PageViewModelBase viewModel) {
            try
            {
                if (IsServiceInMaintenance(viewModel))
                {
                    return Task.CompletedTask;
                }

                var popup = DependencyService.Get<ViewFactory>().Get<PopupPageBase>(viewModel);
                // The view model is bound again after the factory builds the popup. Any exception
                // is logged and a completed task is returned, so callers never see a fault.
                popup.BindingContext = viewModel;
                return Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup);
            }
            catch (Exception e)
            {
                Logger.WriteLog(e);
                return Task.CompletedTask;
            }

        }

        public Task PopPopupAsync() {
            // Popping with no popup shown is a no-op.
            if(!Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
            {
                return Task.CompletedTask;
            }

            return Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }

        /// <summary>
        /// True only when the current tab holds more than its root view and no modal or popup
        /// covers it.
        /// </summary>
        public bool HasViewFromTabControl()
        {
            return _currentTabControl != null && _currentModalType == null && CurrentPopup == null && _currentTabControl.GetViews().Count() > 1;
        }

        public void PopViewFromTabControl()
        {
            _currentTabControl.PopView();
            SaveLastNavigation(_previousNavigationPageId);
        }

        public void PopToRootInTabControl()
        {
            _currentTabControl.PopToRoot();
            SaveLastNavigation(_previousNavigationPageId);
        }

        void PushViewFromTabControl(TabContentView view)
        {
            // The id is saved before the push, so the view being left becomes the previous id.
            SaveLastNavigation(view);
            _currentTabControl.PushView(view);
        }

        public void PushViewFromTabControl<TViewModel>() where TViewModel : PageViewModelBase, new()
        {
            ThreadHelper.InvokeOnUIThread(() =>
            {
                var viewFactory = DependencyService.Get<ViewFactory>();

                var view = viewFactory.Get<TabContentView, TViewModel>();

                PushViewFromTabControl(view);
                // The link is saved with no parameters.
                SavePushState(typeof(TViewModel), null);
            });
        }

        public void PushViewFromTabControl(PageViewModelBase viewModel)
        {
            ThreadHelper.InvokeOnUIThread(() =>
            {
                // The maintenance check runs inside the UI-thread call, so the alert is shown from
                // the UI thread.
                if (IsServiceInMaintenance(viewModel))
                {
                    return;
                }
                var viewFactory = DependencyService.Get<ViewFactory>();

                var view = viewFactory.Get<TabContentView>(viewModel);

                PushViewFromTabControl(view);
                SavePushState(viewModel.GetType(), viewModel.Parameters);
            });
        }

        /// <summary>
        /// Example: a template "a/b?x" is cut at '?' to "a/b", and parameters id=1 and p=2 give
        /// "a/b?id=1&amp;p=2". A '?' at index 0 is not cut, values are not URL-encoded, and nothing
        /// is added without a current tab or a template.
        /// </summary>
        private void SavePushState(Type viewModelType, List<PageViewModelParameter> parameters = null)
        {
            if (_currentTabControl.CurrentTabInfo != null)
            {
                var viewFactory = DependencyService.Get<ViewFactory>();
                var linkFromVM = viewFactory.GetLinkTemplate(viewModelType);
                if (string.IsNullOrEmpty(linkFromVM))
                {
                    return;
                }

                var indexOfTag = linkFromVM.IndexOf("?", StringComparison.Ordinal);
                if (indexOfTag > 0)
                {
                    linkFromVM = linkFromVM.Substring(0, indexOfTag);
                }

                if (parameters != null && parameters.Any())
                {
                    var formatedParams = string.Join("&",
                        parameters.Select(parameter => parameter.Key + "=" + parameter.Value));
                    linkFromVM += "?" + formatedParams;
                }

                _currentTabControl.CurrentTabInfo.NavigationLinks.Add(linkFromVM);
            }
        }

        public void ReplaceViewFromTabControl(TabInfo tabInfo, bool forceNavigationToPreviousView = false)
        {
            // Reselecting the current tab while it is already on its root screen changes nothing
            // unless forceNavigationToPreviousView is set.
            if (_currentTabControl.CurrentTabInfo == tabInfo && !tabInfo.NavigationLinks.Any()
                                                             && !forceNavigationToPreviousView)
            {
                return;
            }
            var viewFactory = DependencyService.Get<ViewFactory>();
            PageViewModelBase viewModel;
            if (ActivatePersistentTabNavigation && tabInfo.NavigationLinks.Any())
            {
                // Example with persistent navigation: tab B holds links [x, y] and A is current,
                // so selecting B opens y and keeps the links. Selecting B again opens B's root and
                // clears them.
                if (forceNavigationToPreviousView || tabInfo != _currentTabControl.CurrentTabInfo)
                {
                    // The shop id and tab that come out of the link are discarded, since only the
                    // view model is needed here.
                    viewModel = CreateViewModelFromLink(tabInfo.NavigationLinks.Last(), out _, out _);
                }
                else
                {
                    viewModel = CreateViewModelFromLink(tabInfo.RootLink, out _, out _);
                    tabInfo.NavigationLinks.Clear();
                }
            }
            else
            {
                viewModel = CreateViewModelFromLink(tabInfo.RootLink, out _, out _);
                tabInfo.NavigationLinks.Clear();
            }

            // The modal state is reset because replacing a tab view implies no modal is being
            // tracked. A root screen built as a page is shown through a TabContentPageView.
            var view = TabContentPageView.For(viewFactory.Get<VisualElement>(viewModel));
            SaveLastNavigation(view);
            // The view replaces the tab's content first, then the tracking fields are reset and
            // the tab is marked current, and OnNavigationCompleted is called directly at the end.
            _currentTabControl.ReplaceView(view);
            _currentModalType = null;
            _currentTabControl.CurrentModalPage = null;
            _currentTabControl.CurrentTabInfo = tabInfo;
            ((PageViewModelBase)view.BindingContext).OnNavigationCompleted();
        }

        public IEnumerable<TabContentView> GetTabControlStack()
        {
            return _currentTabControl.GetViews();
        }

        public void RemoveViewFromTabControl(TabContentView view) {
            _currentTabControl.RemoveView(view);
        }

        /// <summary>
        /// When notOpenInWebview is true, the URL opens in a WebContentModalViewModel modal;
        /// otherwise it goes to LinkService. The URL is encoded once before either path.
        /// </summary>
        public Task OpenWebUrlAsync(string url, string libelle, bool notOpenInWebview)
        {
            // When notOpenInWebview is true, the modal goes through PushModal and so through the
            // maintenance check.
            var encodedUrl = UrlHelper.UrlEncode(url);
            if (notOpenInWebview)
            {
                PushModal(new WebContentModalViewModel(encodedUrl, libelle, StatisticsInfo.Modules.None));
                return Task.CompletedTask;
            }

            return DependencyService.Get<LinkService>().OpenWebExternalUrl(encodedUrl);
        }

        internal void SaveLastNavigation(Object page)
        {
            if (page != null)
            {
                // The screen id is the page's ToString(). Nothing changes when it equals the
                // current id; otherwise the old current id becomes the previous one.
                var pageId = page.ToString();
                if (!Equals(_currentNavigationPageId, pageId))
                {
                    _previousNavigationPageId = _currentNavigationPageId;
                    _currentNavigationPageId = pageId;

                    // The cache write runs on the thread pool and is not awaited, so
                    // GetLastNavigation may briefly return the earlier value.
                    Task.Run(() =>
                    {
                        CacheService.Current.AddValueString(LastNavigationKey, pageId);
                    });
                }
            }
        }

        internal string GetLastNavigation()
        {
            return CacheService.Current.GetStringValueIfExist(LastNavigationKey);
        }

        internal string GetLastTabNavigation()
        {
            try
            {
                // Returns the id of the view under the top one. Example: with 3 views this reads
                // index 1. With fewer than two views, or with no tab control, the exception is
                // caught and an empty string is returned.
                return _currentTabControl.GetViews().ToList()[_currentTabControl.GetViews().Count() - 2].ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// A link that resolves to no view model is ignored. A link with no shop id whose screen
        /// accepts any card status is pushed at once, and every other link first goes through
        /// CheckLinkContext.
        /// </summary>
        internal void NavigateFromLink(string ixneliaUri)
        {
            var viewModelExtended = CreateViewModelFromLink(ixneliaUri, out var newShopId, out var concernedTab);

            if (viewModelExtended != null)
            {
                if (newShopId == null
                    && viewModelExtended.LinkCardStatusRequired == ViewFactory.CardStatus.All)
                {
                    PushViewFromLinkAsync(viewModelExtended, concernedTab).FireAndForget();
                }
                else
                {
                    CheckLinkContext(newShopId, viewModelExtended.LinkCardStatusRequired,
                        () =>
                        {
                            PushViewFromLinkAsync(viewModelExtended, concernedTab).FireAndForget();
                        });
                }
            }
        }

        private static PageViewModelBase CreateViewModelFromLink(string ixneliaUri, out string newShopId,
            out TabInfo concernedTab)
        {
            var parameters = new List<PageViewModelParameter>();

            newShopId = null;
            // Example: scheme + "a/b/?Foo=1&MagasinId=7" becomes "a/b/?Foo=1&MagasinId=7", giving
            // the parameters foo=1 and magasinid=7 and the path "a/b/". magasinid is then taken
            // out as the shop id "7", the trailing slash is dropped and the path is lowercased to
            // "a/b".
            ixneliaUri = ixneliaUri.Replace(IxneliaUrlScheme, string.Empty);
            ixneliaUri = ixneliaUri.Replace(IxneliaHttpsUrlScheme, string.Empty);
            var indexOfTag = ixneliaUri.IndexOf("?", StringComparison.Ordinal);
            if (indexOfTag >= 0)
            {
                var tabParams = ixneliaUri.Substring(indexOfTag + 1).Split(new[] { "&" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var tabParam in tabParams)
                {
                    // Keys are lowercased and values keep their case. A part such as "a=" splits
                    // into a single piece, so it is logged and skipped.
                    var paramSplit = tabParam.Split(new[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                    if (paramSplit.Length == 2)
                    {
                        parameters.Add(new PageViewModelParameter(paramSplit[0].ToLowerInvariant(), paramSplit[1]));
                    }
                    else
                    {
                        Logger.WriteLog("Incorrect link parameter " + tabParam);
                    }

                    // The cut happens inside the loop and gives the same result on every pass.
                    // When nothing follows the '?', the loop does not run and the '?' stays in the
                    // path.
                    ixneliaUri = ixneliaUri.Substring(0, indexOfTag);
                }

                var newShopIdParam =
                    parameters.FirstOrDefault(parameter => parameter.Key == "magasinid");
                if (newShopIdParam != null)
                {
                    parameters.Remove(newShopIdParam);
                    newShopId = newShopIdParam.Value;
                }
            }

            // The length test keeps a lone "/" from being cut down to an empty path.
            if (ixneliaUri.Length > 1 && ixneliaUri.EndsWith("/", StringComparison.Ordinal))
            {
                ixneliaUri = ixneliaUri.Substring(0, ixneliaUri.Length - 1);
            }

            ixneliaUri = ixneliaUri.ToLowerInvariant();
            
            var viewFactory = DependencyService.Get<ViewFactory>();
            // The ViewFactory maps the cleaned path and the remaining parameters to a view model
            // and to the tab the link belongs to.
            return viewFactory.GetViewModelFromLink(ixneliaUri, parameters, out concernedTab);
        }

        private async Task PushViewFromLinkAsync(PageViewModelBase viewModelExtended, TabInfo concernedTab)
        {
            if (IsServiceInMaintenance(viewModelExtended))
            {
                return;
            }
            var viewFactory = DependencyService.Get<ViewFactory>();

            // This view only decides which branch runs below. The TabContentView branch has the
            // ViewFactory build the view again from the view model.
            var view = viewFactory.Get<VisualElement>(viewModelExtended);

            // On change d'onglet si besoin
            if (concernedTab != Tabs.None)
            {
                Messenger.Default.Send<CurrentTabPageChangedMsg>(new CurrentTabPageChangedMsg
                { Tab = concernedTab });
                ReplaceViewFromTabControl(concernedTab);
                // A link to the tab's own root screen: the tab switch shows it.
                if (viewFactory.GetLinkTemplate(viewModelExtended.GetType()) == concernedTab.RootLink)
                {
                    return;
                }
            }

            if (viewModelExtended is ViewModels.Scan.InfoProduitScanViewModel infoProduitScanViewModel)
            {
                // The scan availability is set on the view model before its screen is built and
                // pushed.
                var isScanAccessible = await ScanHelper.CanAccessToScan();
                infoProduitScanViewModel.CanScan = isScanAccessible;
            }

            if (view is TabContentView tabContentView)
            {
                PushViewFromTabControl(viewModelExtended);
            }
            else if (view is PageModal pageModal)
            {
                NavigateToModal(pageModal, false, true);
            }
            // A ContentPageBase goes on the page stack, as Push puts it, so the pages it pushes show over it.
            else if (view is ContentPageBase contentPage)
            {
                ThreadHelper.InvokeOnUIThread(() => NavigateToPageAsync(contentPage, NavigationOptions.Default).FireAndForget());
            }
            else if (view is PageExtended pageExtended)
            {
                NavigateToModal(pageExtended, false, true);
            }
        }

        private void CheckLinkContext(string newShopId, ViewFactory.CardStatus linkCardStatusRequired,
            Action navigationAction)
        {
            // The checks run in order. A screen that needs a card, when no card number is set,
            // only offers to open the login modal and never runs navigationAction. A no-card
            // screen while an account exists does nothing.
            if (linkCardStatusRequired == ViewFactory.CardStatus.WithCard
                && string.IsNullOrEmpty(App.AppContext.FidelityCardNumber))
            {
                ThreadHelper.InvokeOnUIThread(async () =>
                {
                    if (await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(
                            "Ajoutez votre carte Tormelia",
                            "Pour accéder à ce contenu, vous devez ajouter votre carte Tormelia.",
                            "Ok",
                            "Annuler")
                    )
                    {
                        PushModal<ViewModels.Compte.Login.PreLoginViewModel>();
                    }
                });
            }
            else if (linkCardStatusRequired == ViewFactory.CardStatus.NoCard && App.AppContext.CurrentAccount != null)
            {
                return;
            }
            else if (newShopId != null && App.AppContext.CurrentMagasin.Id != newShopId)
            {
                RequestNavigationWithShopModification(newShopId,
                    TextResources.Notification_ChangerMagasin_Titre, string.Empty, navigationAction);
            }
            else
            {
                navigationAction.Invoke();
            }
        }

        public void RequestNavigationWithShopModification(string newShopId, string alertTitle, string alertContent,
            Action navigationAction)
        {
            // The cached shop list is read on a background task and waited for synchronously, so
            // the UI thread is not blocked while the name is looked up.
            Task.Factory.StartNew(() =>
            {
                List<MagasinSearchResponse> magasinList = null;
                AsyncHelper.RunSync(async () =>
                {
                    magasinList = await CacheService.Current.GetDataIfExistAsync<List<MagasinSearchResponse>>(ServiceDescriptor.LISTE_MAGASINS.DataBlobName, false);
                    return magasinList;
                });

                string currentShopName = null;
                if (magasinList != null)
                {
                    currentShopName = magasinList
                        .FirstOrDefault(magasin => magasin.Id == newShopId)
                        ?.Name;
                }

                string magasinMessage = alertContent;
                // The message names the target shop when it is found in the cached list; otherwise
                // it uses the generic text. In both cases the question is added after it.
                if (string.IsNullOrEmpty(currentShopName))
                {
                    magasinMessage = TextResources.Notification_ChangerMagasin_ContenuAutre;
                }
                else
                {
                    magasinMessage = string.Format(TextResources.Notification_ChangerMagasin_Contenu, currentShopName);
                }
                magasinMessage += " " + TextResources.Notification_ChangerMagasin_Question;

                ThreadHelper.InvokeOnUIThread(() =>
                {
                    MessageHelper.DisplayConfirmation(alertTitle, magasinMessage, async answer =>
                    {
                        if (answer)
                        {
                            // Every NetworkAccess value up to ConstrainedInternet (unknown, none,
                            // local or constrained) is treated as offline, so the user gets an
                            // alert and the shop is not changed.
                            if (Xamarin.Essentials.Connectivity.NetworkAccess <= Xamarin.Essentials.NetworkAccess.ConstrainedInternet)
                            {
                                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(
                                    TextResources.Commun_PopUp_Desole,
                                    TextResources.Tuto_Presentation_PasInternet,
                                    TextResources.Commun_PopUp_OK);
                            }
                            else
                            {
                                await Task.Factory.StartNew(async () =>
                                {
                                    await App.AppContext
                                        .UpdateMagasin(newShopId).ContinueWith((confirmationTask =>
                                        {
                                            // navigationAction runs on the UI thread only when
                                            // UpdateMagasin reports success. Declining the
                                            // confirmation or a failed update leaves the user
                                            // where they were.
                                            if (confirmationTask.Result)
                                            {
                                                ThreadHelper.InvokeOnUIThread(() =>
                                                {
                                                    navigationAction.Invoke();
                                                });
                                            }
                                        }));
                                });
                            }
                        }
                    });
                });
            });
        }

        private bool IsServiceInMaintenance(PageViewModelBase viewModel)
        {
            // The alert is not awaited; the method returns true at once so the caller abandons the
            // push.
            if (!viewModel.CanAccessToService())
            {
                Xamarin.Forms.Application.Current.MainPage.DisplayAlert(TextResources.Maintenance_Error_Title, TextResources.Maintenance_Error_Message, TextResources.Commun_PopUp_OK);
                return true;

            }
            return false;
        }
    }
}
