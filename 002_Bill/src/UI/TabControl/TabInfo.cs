using System;
using System.Collections.Generic;

namespace Bill.UI.TabControl
{
    /// <summary>
    /// One tab of the main tab bar: the link of its root screen and the links of the screens
    /// pushed on top of it (kept so the tab can be rebuilt when the user comes back to it).
    /// </summary>
    public class TabInfo
    {
        private readonly Func<string> _title;

        public TabInfo(string rootLink, Func<string> title = null, string icon = null)
        {
            RootLink = rootLink;
            _title = title;
            Icon = icon;
        }

        /// <summary>
        /// Link template (ViewFactory) of the tab's first screen.
        /// </summary>
        public string RootLink { get; }

        /// <summary>
        /// Links of the screens pushed in this tab, oldest first.
        /// </summary>
        public List<string> NavigationLinks { get; } = new List<string>();

        /// <summary>
        /// Label on the tab bar, read when shown (texts come from the resources).
        /// </summary>
        public string Title => _title?.Invoke();

        public string Icon { get; }
    }
}
