// Stands in for the Android head's window: what Xamarin.Forms' page renderers and the platform's
// dialogs do on a phone. Pages get OnAppearing/OnDisappearing when they come on or leave the screen
// (their views platform enabled, so the pages lay them out),
// DisplayAlert / DisplayActionSheet / DisplayPromptAsync become pending dialogs the user answers,
// and the back key goes where Android's back key goes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.Host
{
    public sealed class Screen : IDisposable
    {
        /// <summary>
        /// The one hook for popups: the top popup, and how to close it (HeadlessPlatform.Init hooks
        /// in Rg.Plugins.Popup's PopupNavigation stack).
        /// </summary>
        public static Func<Page> TopPopup { get; set; } = () => null;
        public static Func<Task> PopPopup { get; set; } = () => Task.CompletedTask;

        readonly List<object> _dialogs = new List<object>();
        readonly HashSet<Page> _hooked = new HashSet<Page>();

        public Application App { get; }

        /// <summary>Pending dialogs, oldest first: AlertArguments, ActionSheetArguments or PromptArguments.</summary>
        public IReadOnlyList<object> Dialogs => _dialogs;

        public Screen(Application app)
        {
            App = app;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => _dialogs.Add(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => _dialogs.Add(args));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) => _dialogs.Add(args));

            app.PageAppearing += (sender, page) =>
            {
                page.IsPlatformEnabled = true;
                Hook(page);
                // A page on the window gets the window's size, as its renderer would give it.
                if (!(page.Parent is Page) && page.Width <= 0)
                    page.Layout(new Rectangle(Point.Zero, Device.Info.ScaledScreenSize));
            };
            app.PropertyChanging += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage) && ModalStack.Count == 0)
                    app.MainPage?.SendDisappearing();
            };
            app.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage) && ModalStack.Count == 0)
                    app.MainPage?.SendAppearing();
            };
            app.ModalPushing += (sender, e) => TopPage()?.SendDisappearing();
            app.ModalPushed += (sender, e) => e.Modal.SendAppearing();
            app.ModalPopping += (sender, e) => e.Modal.SendDisappearing();
            app.ModalPopped += (sender, e) => TopPage()?.SendAppearing();
        }

        IReadOnlyList<Page> ModalStack => App.MainPage?.Navigation.ModalStack ?? (IReadOnlyList<Page>)Array.Empty<Page>();

        /// <summary>Stops answering the app's dialogs (another Screen may take over).</summary>
        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
        }

        /// <summary>Starts the app as the activity would: OnStart, then the main page comes on screen.</summary>
        public void Start()
        {
            App.SendStart();
            TopPage()?.SendAppearing();
        }

        /// <summary>The top page (last modal, else the main page), not looking into popups.</summary>
        public Page TopPage() => ModalStack.LastOrDefault() ?? App.MainPage;

        /// <summary>What is in front: the top popup if any (the popup stack gives popups their lifecycle), else the top page.</summary>
        public Page Front() => TopPopup() ?? TopPage();

        /// <summary>The page the user sees inside containers: a navigation page's current page, a tab's page.</summary>
        public static Page Visible(Page page)
        {
            while (true)
            {
                switch (page)
                {
                    case IPageContainer<Page> container when container.CurrentPage != null:
                        page = container.CurrentPage;
                        break;
                    default:
                        return page;
                }
            }
        }

        public void Answer(object dialog, object result)
        {
            _dialogs.Remove(dialog);
            switch (dialog)
            {
                case AlertArguments alert: alert.SetResult((bool)result); break;
                case ActionSheetArguments sheet: sheet.SetResult((string)result); break;
                case PromptArguments prompt: prompt.SetResult((string)result); break;
            }
        }

        /// <summary>Android's back key: closes a dialog, then a popup, then asks the pages.</summary>
        public async Task<string> BackAsync()
        {
            if (_dialogs.Count > 0)
            {
                var dialog = _dialogs[_dialogs.Count - 1];
                Answer(dialog, dialog is AlertArguments ? (object)false : dialog is ActionSheetArguments sheet ? sheet.Cancel : null);
                return null;
            }
            var popup = TopPopup();
            if (popup != null)
            {
                if (!popup.SendBackButtonPressed())
                    await PopPopup();
                return null;
            }
            var modal = ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed())
                    await App.MainPage.Navigation.PopModalAsync();
                return null;
            }
            if (App.MainPage != null && App.MainPage.SendBackButtonPressed())
                return null;
            return "back on the first page: on a phone the app would go to the background";
        }

        void Hook(Page page)
        {
            if (!_hooked.Add(page))
                return;
            // A renderer is made for every view of a page on screen, which makes the view platform
            // enabled: only then do pages and layouts measure and lay out their children.
            EnablePlatform(page);
            page.DescendantAdded += (sender, e) => EnablePlatform(e.Element);
            switch (page)
            {
                case NavigationPage navigation:
                    navigation.Pushed += (sender, e) =>
                    {
                        var stack = navigation.Navigation.NavigationStack;
                        if (stack.Count > 1) stack[stack.Count - 2].SendDisappearing();
                        if (IsShown(navigation)) e.Page.SendAppearing();
                    };
                    navigation.Popped += (sender, e) =>
                    {
                        e.Page.SendDisappearing();
                        if (IsShown(navigation)) navigation.CurrentPage?.SendAppearing();
                    };
                    navigation.PoppedToRoot += (sender, e) =>
                    {
                        foreach (var popped in ((PoppedToRootEventArgs)e).PoppedPages) popped.SendDisappearing();
                        if (IsShown(navigation)) navigation.CurrentPage?.SendAppearing();
                    };
                    break;
                case MultiPage<Page> tabs:
                    tabs.PropertyChanging += (sender, e) =>
                    {
                        if (e.PropertyName == nameof(MultiPage<Page>.CurrentPage)) tabs.CurrentPage?.SendDisappearing();
                    };
                    tabs.CurrentPageChanged += (sender, e) =>
                    {
                        if (IsShown(tabs)) tabs.CurrentPage?.SendAppearing();
                    };
                    break;
            }
        }

        static void EnablePlatform(Element element)
        {
            if (element is VisualElement visual)
                visual.IsPlatformEnabled = true;
            foreach (var child in ((IElementController)element).LogicalChildren)
                EnablePlatform(child);
        }

        /// <summary>Whether the page is on screen: it or a container above it is the top page.</summary>
        bool IsShown(Page page)
        {
            var top = TopPage();
            for (Element e = page; e != null; e = e.Parent)
                if (e == top)
                    return true;
            return false;
        }
    }
}
