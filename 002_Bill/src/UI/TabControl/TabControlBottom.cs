/*
 * Builds the main tab control: the screens' grid (GridContentView) on top and the tab bar below,
 * with the bar's height taken from the HeightTabBar resource. It makes one icon-and-label button
 * per BarTabs entry and stores the buttons and labels in two dictionaries keyed by the TabInfo
 * instance. A tap calls SelectTab on the NavigationService from DependencyService. The highlight
 * moves only when CurrentTabPageChangedMsg arrives, by recolouring the labels. Once the bar is
 * built, the control registers for that message and hands itself to InitializeTabNavigation.
 */
using System.Collections.Generic;
using System.Linq;
using Bill.Controls.Navigation;
using Bill.Core.Messages.Msg;
using Bill.Services;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.UI.TabControl
{
    /// <summary>
    /// The main tab control: the current tab's screens above, the tab bar below. A tap on a tab
    /// goes through NavigationService.SelectTab; the bar follows CurrentTabPageChangedMsg to show
    /// which tab is current.
    /// </summary>
    public class TabControlBottom : TabControlBase
    {
        /// <summary>
        /// Tabs shown on the bar, left to right.
        /// </summary>
        internal static readonly IReadOnlyList<TabInfo> BarTabs = new[] { Tabs.Accueil, Tabs.MaCarte, Tabs.Avantages, Tabs.Memo, Tabs.Magasin };

        /// <summary>
        /// TabInfo does not override equality, so the keys match by reference; there is one entry
        /// per bar tab.
        /// </summary>
        private readonly Dictionary<TabInfo, View> _tabButtons = new Dictionary<TabInfo, View>();
        private readonly Dictionary<TabInfo, Label> _tabLabels = new Dictionary<TabInfo, Label>();

        public TabControlBottom()
        {
            RowSpacing = 0;
            ColumnSpacing = 0;
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            // GetResource falls back to 64 when the resource is missing or is not a double.
            RowDefinitions.Add(new RowDefinition { Height = new GridLength(GetResource("HeightTabBar", 64d)) });

            GridContentView = new Grid();
            Children.Add(GridContentView, 0, 0);

            var bar = new Grid { ColumnSpacing = 0, BackgroundColor = Color.White };
            for (int i = 0; i < BarTabs.Count; i++)
            {
                var tab = BarTabs[i];
                // Every column has star width, so the five tabs share the bar's width equally.
                bar.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var label = new Label
                {
                    Text = tab.Title,
                    FontSize = GetResource("FontSizeOverline", 11d),
                    HorizontalTextAlignment = TextAlignment.Center
                };
                var button = new StackLayout
                {
                    Spacing = 2,
                    VerticalOptions = LayoutOptions.Center,
                    Children =
                    {
                        new Image { Source = tab.Icon, HeightRequest = 24, WidthRequest = 24, HorizontalOptions = LayoutOptions.Center },
                        label
                    }
                };
                // The tap target is a layout, not a Button, so the tab title is given as its
                // accessibility name.
                AutomationProperties.SetName(button, tab.Title);
                button.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() => DependencyService.Get<NavigationService>().SelectTab(tab))
                });

                _tabButtons[tab] = button;
                _tabLabels[tab] = label;
                bar.Children.Add(button, i, 0);
            }
            Children.Add(bar, 0, 1);

            Messenger.Default.Register<CurrentTabPageChangedMsg>(this, message => ShowSelectedTab(message.Tab));
            // When no NavigationService is registered, the null-conditional skips initialization.
            DependencyService.Get<NavigationService>()?.InitializeTabNavigation(this);
        }

        /// <summary>
        /// The memo tab's button, where the "added to the list" animation lands.
        /// </summary>
        protected override VisualElement GetListeMemoButton()
        {
            // Gives null when the Memo tab has no button on the bar.
            return _tabButtons.TryGetValue(Tabs.Memo, out var button) ? button : null;
        }

        private void ShowSelectedTab(TabInfo selectedTab)
        {
            // The colours are read again on each change, and Color.Default is used when a resource
            // is missing.
            var selectedColor = GetResource("TormeliaPrimaryColor", Color.Default);
            var otherColor = GetResource("TormeliaDisabledColor", Color.Default);
            foreach (var tabLabel in _tabLabels)
            {
                // A selected tab that is not on the bar (such as Compte) leaves every label in the
                // other colour.
                tabLabel.Value.TextColor = tabLabel.Key == selectedTab ? selectedColor : otherColor;
            }
        }

        private static T GetResource<T>(string key, T defaultValue)
        {
            // The value must already have type T: for example, HeightTabBar stored as an int fails
            // the double test, and 64 is used.
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var value) && value is T typedValue)
            {
                return typedValue;
            }

            return defaultValue;
        }
    }
}
