using Bill.UI.TabControl;

namespace Bill.Core.Messages.Msg
{
    /// <summary>
    /// Sent when the current tab changes by code (link, back to home, ...), so the tab bar shows
    /// the right tab as selected.
    /// </summary>
    public class CurrentTabPageChangedMsg
    {
        public TabInfo Tab { get; set; }
    }
}
