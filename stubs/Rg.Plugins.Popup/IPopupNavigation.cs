// Stand-in for Rg.Plugins.Popup.Contracts.IPopupNavigation: the popup stack and its operations.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        /// <summary>Raised once a popup is on top of the stack.</summary>
        event EventHandler<PopupNavigationEventArgs> Pushed;

        /// <summary>Raised once a popup has left the stack.</summary>
        event EventHandler<PopupNavigationEventArgs> Popped;

        /// <summary>The popups shown, the first pushed first; the last one is on top.</summary>
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task PopAllAsync(bool animate = true);

        Task RemovePageAsync(PopupPage page, bool animate = true);
    }

    public class PopupNavigationEventArgs : EventArgs
    {
        public PopupNavigationEventArgs(PopupPage page, bool isAnimated)
        {
            Page = page;
            IsAnimated = isAnimated;
        }

        public PopupPage Page { get; }

        public bool IsAnimated { get; }
    }
}
