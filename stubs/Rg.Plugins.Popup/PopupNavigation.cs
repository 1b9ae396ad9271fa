// Stand-in for Rg.Plugins.Popup.Services.PopupNavigation: the one popup stack of the application.
// A pushed popup goes on top and gets its appearing event; a removed one gets its disappearing event.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        static IPopupNavigation _instance;

        public static IPopupNavigation Instance => _instance ??= new PopupNavigationImpl();
    }

    internal class PopupNavigationImpl : IPopupNavigation
    {
        readonly List<PopupPage> _stack = new List<PopupPage>();
        readonly object _lock = new object();

        public event EventHandler<PopupNavigationEventArgs> Pushed;
        public event EventHandler<PopupNavigationEventArgs> Popped;

        public IReadOnlyList<PopupPage> PopupStack
        {
            get { lock (_lock) return _stack.ToList(); }
        }

        /// <summary>
        /// In this stub the animate flag only reaches the event arguments and no animation plays,
        /// whereas the library animates the popup in and out when animate is true.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
                return Task.FromException(new ArgumentNullException(nameof(page)));
            lock (_lock)
            {
                if (_stack.Contains(page))
                    return Task.FromException(new InvalidOperationException("This popup is on the stack already"));
                _stack.Add(page);
            }
            // Resources and styles of the application reach the popup through its parent.
            if (page.Parent == null && Application.Current != null)
                page.Parent = Application.Current;
            page.SendAppearing();
            Pushed?.Invoke(this, new PopupNavigationEventArgs(page, animate));
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            PopupPage top;
            lock (_lock)
                top = _stack.LastOrDefault();
            if (top == null)
                return Task.FromException(new IndexOutOfRangeException("The popup stack is empty"));
            return RemovePageAsync(top, animate);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            List<PopupPage> pages;
            lock (_lock)
                pages = _stack.ToList();
            if (pages.Count == 0)
                throw new IndexOutOfRangeException("The popup stack is empty");
            for (var i = pages.Count - 1; i >= 0; i--)
                await RemovePageAsync(pages[i], animate).ConfigureAwait(false);
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
                return Task.FromException(new ArgumentNullException(nameof(page)));
            lock (_lock)
            {
                if (!_stack.Remove(page))
                    return Task.FromException(new InvalidOperationException("This popup is not on the stack"));
            }
            page.SendDisappearing();
            if (page.Parent == Application.Current)
                page.Parent = null;
            Popped?.Invoke(this, new PopupNavigationEventArgs(page, animate));
            return Task.CompletedTask;
        }
    }
}
