// Stands in for Xamarin.Forms' Android renderers: draws the page in front as lines of text and
// numbers each element the user can act on (tap N / type N text), acting through the controls'
// own controller API (SendClicked, SendTapped, NotifyRowTapped, SendCompleted ...) as a touch would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Bill.Controls.Containers;
using Rg.Plugins.Popup.Pages;
using Xamarin.CommunityToolkit.Effects;

namespace Bill.Host
{
    public sealed class TextRenderer
    {
        /// <summary>One numbered element of the last drawing.</summary>
        public sealed class Item
        {
            public int Number { get; internal set; }
            public string Text { get; internal set; }
            public object Target { get; internal set; }
            public Action Tap { get; internal set; }
            public Action<string> Type { get; internal set; }
            public Action<Point> TapAt { get; internal set; }
            public Action<int> Move { get; internal set; }
        }

        /// <summary>At most this many rows of a list are drawn (BILL_HOST_LIST_MAX, default 40).</summary>
        public static int ListMax { get; set; } = int.TryParse(Environment.GetEnvironmentVariable("BILL_HOST_LIST_MAX"), out var max) ? max : 40;

        // Views made from item templates, kept per list, item and template (a group's header and footer are made
        // for the same group) so that repeated drawings act on the same views.
        static readonly ConditionalWeakTable<Element, Dictionary<(object, DataTemplate), View>> ItemViews = new ConditionalWeakTable<Element, Dictionary<(object, DataTemplate), View>>();

        static readonly ConditionalWeakTable<WebView, WebViewSource> LoadedSources = new ConditionalWeakTable<WebView, WebViewSource>();

        /// <summary>Whether the last drawing loaded a web page (the app may have changed the screen since).</summary>
        public bool Loaded { get; private set; }

        /// <summary>The barcode scanner of the last drawing, whose camera `scan` stands in for.</summary>
        public Bill.UI.Scan.ScanView Scanner { get; private set; }

        readonly List<Item> _items = new List<Item>();
        readonly ConditionalWeakTable<PromptArguments, string> _promptTexts = new ConditionalWeakTable<PromptArguments, string>();
        StringBuilder _out;

        public IReadOnlyList<Item> Items => _items;

        /// <summary>Draws what is in front of the screen; the numbers hold until the next drawing.</summary>
        public string Render(Screen screen)
        {
            _items.Clear();
            _out = new StringBuilder();
            Loaded = false;
            Scanner = null;
            if (screen.Dialogs.Count > 0)
                RenderDialog(screen, screen.Dialogs[screen.Dialogs.Count - 1]);
            else
            {
                var front = screen.Front();
                if (front == null)
                    Line(0, "(no page: the app has not set a MainPage)");
                else
                {
                    RenderPage(Screen.Visible(front), front != screen.TopPage() ? "popup" : front == screen.App.MainPage ? null : "modal");
                    if (front is PopupPage popup)
                        Action(1, "tap outside the popup", popup, popup.SendBackgroundClick);
                }
            }
            return _out.ToString();
        }

        void RenderDialog(Screen screen, object dialog)
        {
            switch (dialog)
            {
                case AlertArguments alert:
                    Line(0, "== alert: " + alert.Title);
                    Line(1, alert.Message);
                    if (alert.Accept != null) Action(1, "button: " + alert.Accept, alert, () => screen.Answer(alert, true));
                    if (alert.Cancel != null) Action(1, "button: " + alert.Cancel, alert, () => screen.Answer(alert, false));
                    break;
                case ActionSheetArguments sheet:
                    Line(0, "== choose: " + sheet.Title);
                    foreach (var choice in sheet.Buttons ?? Enumerable.Empty<string>())
                        Action(1, "button: " + choice, sheet, () => screen.Answer(sheet, choice));
                    if (sheet.Destruction != null) Action(1, "button: " + sheet.Destruction, sheet, () => screen.Answer(sheet, sheet.Destruction));
                    if (sheet.Cancel != null) Action(1, "button: " + sheet.Cancel, sheet, () => screen.Answer(sheet, sheet.Cancel));
                    break;
                case PromptArguments prompt:
                    Line(0, "== prompt: " + prompt.Title);
                    Line(1, prompt.Message);
                    var value = _promptTexts.TryGetValue(prompt, out var typed) ? typed : prompt.InitialValue ?? "";
                    Add(1, "entry '" + prompt.Placeholder + "': " + value, prompt, null, text => _promptTexts.AddOrUpdate(prompt, text));
                    Action(1, "button: " + prompt.Accept, prompt, () => screen.Answer(prompt, value));
                    Action(1, "button: " + prompt.Cancel, prompt, () => screen.Answer(prompt, null));
                    break;
            }
        }

        void RenderPage(Page page, string kind)
        {
            Line(0, "== " + (kind == null ? "" : "(" + kind + ") ") + (string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title) + (page.IsBusy ? " (busy)" : ""));
            foreach (var toolbarItem in page.ToolbarItems.Where(t => t.IsEnabled))
                Action(1, "toolbar: " + (toolbarItem.Text ?? toolbarItem.IconImageSource?.ToString()), toolbarItem, () => ((IMenuItemController)toolbarItem).Activate());
            Walk(page, 1, false);
        }

        /// <summary>Draws element and what is inside it. Inside a tappable element its plain texts are already in its summary.</summary>
        void Walk(Element element, int depth, bool textShown)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                // A hidden web view loads its page all the same (as on Android): a page shown once loaded comes up.
                if (element is WebView hidden) Load(hidden);
                return;
            }
            var taps = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            var touches = (element as View)?.Effects.OfType<TouchEffect>().ToList();
            if ((taps?.Count > 0 || touches?.Count > 0) && !(element is Button) && !(element is ImageButton))
            {
                var view = (View)element;
                // A finger goes down and up (what the touch effect reports), then the tap is recognised.
                Action(depth, "tap: " + Summary(element), element, () =>
                {
                    if (!view.IsEnabled) return;
                    touches.ForEach(t => t.HandleTouch(TouchStatus.Started));
                    touches.ForEach(t => t.HandleTouch(TouchStatus.Completed));
                    taps.ForEach(t => t.SendTapped(view));
                });
                textShown = true;
                depth++;
            }
            switch (element)
            {
                case Label label:
                    if (!textShown) Line(depth, LabelText(label));
                    return;
                case Button button:
                    Action(depth, "button: " + button.Text + Disabled(button), button, () => { if (button.IsEnabled) button.SendClicked(); });
                    return;
                case ImageButton imageButton:
                    Action(depth, "image button: " + Name(imageButton, imageButton.Source) + Disabled(imageButton), imageButton, () => { if (imageButton.IsEnabled) imageButton.SendClicked(); });
                    return;
                case Entry entry:
                    Add(depth, "entry '" + entry.Placeholder + "': " + (entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? "****" : entry.Text), entry,
                        entry.SendCompleted, text => entry.Text = text);
                    return;
                case Editor editor:
                    Add(depth, "editor '" + editor.Placeholder + "': " + editor.Text, editor, editor.SendCompleted, text => editor.Text = text);
                    return;
                case SearchBar search:
                    Add(depth, "search '" + search.Placeholder + "': " + search.Text, search, search.OnSearchButtonPressed, text => search.Text = text);
                    return;
                case Switch toggle:
                    Action(depth, "switch: " + (toggle.IsToggled ? "on" : "off"), toggle, () => { if (toggle.IsEnabled) toggle.IsToggled = !toggle.IsToggled; });
                    return;
                case CheckBox check:
                    Action(depth, "checkbox: " + (check.IsChecked ? "[x]" : "[ ]") + " " + Summary(check.Parent), check, () => { if (check.IsEnabled) check.IsChecked = !check.IsChecked; });
                    return;
                case RadioButton radio:
                    Action(depth, "radio: " + (radio.IsChecked ? "(o) " : "( ) ") + radio.Content, radio, () => { if (radio.IsEnabled) radio.IsChecked = true; });
                    return;
                case Picker picker:
                    Add(depth, "picker '" + picker.Title + "': " + picker.SelectedItem + "  (" + string.Join(" | ", picker.Items.Select((s, i) => (i + 1) + ". " + s)) + ")",
                        picker, null, text => picker.SelectedIndex = int.TryParse(text, out var n) ? n - 1 : picker.Items.IndexOf(text));
                    return;
                case DatePicker date:
                    Add(depth, "date: " + date.Date.ToString("yyyy-MM-dd"), date, null, text => date.Date = DateTime.Parse(text, CultureInfo.InvariantCulture));
                    return;
                case TimePicker time:
                    Add(depth, "time: " + time.Time, time, null, text => time.Time = TimeSpan.Parse(text, CultureInfo.InvariantCulture));
                    return;
                case Slider slider:
                    Add(depth, "slider: " + slider.Value, slider, null, text => slider.Value = double.Parse(text, CultureInfo.InvariantCulture));
                    return;
                case Stepper stepper:
                    Add(depth, "stepper: " + stepper.Value, stepper, null, text => stepper.Value = double.Parse(text, CultureInfo.InvariantCulture));
                    return;
                case WebView web:
                    Load(web);
                    Add(depth, "web: " + (web.Source is UrlWebViewSource url ? url.Url : web.Source is HtmlWebViewSource html ? "html, " + (html.Html?.Length ?? 0) + " chars" : ""),
                        web, null, link => Navigate(web, link, true));
                    return;
                case Bill.Controls.ScratchControl scratch:
                    // The Android head's scratch renderer: a finger across the card until it is all scratched.
                    Action(depth, "scratch card", scratch, () => { scratch.IsScratching = true; scratch.Percent = 100; scratch.IsScratching = false; });
                    return;
                case GestureOverlay overlay:
                    // A finger at a point of the overlay (fractions of its size; its middle when none is given).
                    Action<Point> tapAt = point =>
                    {
                        var at = new GestureOverlayTapEvent { X = point.X * overlay.Width, Y = point.Y * overlay.Height };
                        overlay.Listener.OnTouchDown(at);
                        overlay.Listener.OnTouchRelease();
                        overlay.Listener.OnTapEvent(at);
                    };
                    if (overlay.Listener != null)
                        Add(depth, "tap: " + Summary(overlay.Parent) + " (tap N X,Y)", overlay, () => tapAt(new Point(0.5, 0.5)), null, tapAt);
                    return;
                case Bill.UI.Scan.ScanView scanner:
                    Line(depth, "camera: (scan CODE)");
                    Scanner = scanner;
                    break;
                case Xamarin.Forms.GoogleMaps.Map map:
                    // The Android head's map: a finger on a pin.
                    foreach (var pin in map.Pins.ToList())
                        Action(depth, "pin: " + pin.Label + ", " + pin.Address, pin, () => map.SendPinClicked(pin));
                    return;
                case Bill.Controls.ListViewWithDragAndDrop dragList:
                    // The Android head's drag-and-drop list: a row per memo entry (its text), dragged to another place (move N K).
                    var rows = dragList.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
                    for (int i = 0; i < rows.Count; i++)
                    {
                        int from = i;
                        Add(depth, "row: " + ((rows[i] as Bill.ViewModels.ListeMemo.MemoEntryViewModel)?.RawText ?? rows[i]?.ToString()), rows[i], null, null, null, to => dragList.MoveItem(from, to - 1));
                    }
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning) Line(depth, "(loading)");
                    return;
                case ListView list:
                    RenderListView(list, depth);
                    return;
                case CarouselView carousel:
                    RenderCarousel(carousel, depth);
                    return;
                case ItemsView items:
                    RenderItemsView(items, depth);
                    return;
                case SwipeView swipe:
                    Walk(swipe.Content, depth, textShown);
                    foreach (var swipeItem in new[] { swipe.LeftItems, swipe.RightItems, swipe.TopItems, swipe.BottomItems }.Where(s => s != null).SelectMany(s => s))
                        if (swipeItem is SwipeItem menu)
                            Action(depth + 1, "swipe: " + menu.Text, menu, menu.OnInvoked);
                        else if (swipeItem is SwipeItemView itemView)
                            Action(depth + 1, "swipe: " + Summary(itemView.Content), itemView, itemView.OnInvoked);
                    return;
                case RefreshView refresh:
                    if (refresh.IsEnabled) Action(depth, "refresh (pull down)" + (refresh.IsRefreshing ? ": refreshing" : ""), refresh, () => refresh.IsRefreshing = true);
                    break;
            }
            foreach (var child in element.LogicalChildren)
                if (!Covered(child))
                    Walk(child, depth, textShown);
        }

        /// <summary>
        /// Whether a tab's screen (TabContentView) or a scratch card's layer (ScratchControl) laid later in the
        /// same layout, so drawn over it, covers all of child's area on screen: the tab control keeps the screens
        /// under the top one in its grid (moved aside by the push), and a phone shows only the top one; a scratch
        /// card's result shows once its layer has faded out (the scratch page fades it when scratched).
        /// </summary>
        static bool Covered(Element child)
        {
            if (!(child is View view) || !(child.Parent is Layout<View> layout))
                return false;
            var index = layout.Children.IndexOf(view);
            var area = OnScreen(view, layout);
            return index >= 0 && layout.Children.Skip(index + 1).Where(over => over is Bill.Controls.Navigation.TabContentView || over is Bill.Controls.ScratchControl)
                .Where(over => over.IsVisible && over.Opacity > 0)
                .Select(over => OnScreen(over, layout))
                .Any(over => over.Width > 0 && over.Height > 0 && over.Left <= area.Left && over.Top <= area.Top && over.Right >= area.Right && over.Bottom >= area.Bottom);
        }

        /// <summary>The part of view's place (moved by its translation) inside its layout's bounds.</summary>
        static Rectangle OnScreen(VisualElement view, VisualElement layout)
        {
            double left = Math.Max(0, view.X + view.TranslationX), top = Math.Max(0, view.Y + view.TranslationY);
            double right = Math.Min(layout.Width, view.X + view.TranslationX + view.Width), bottom = Math.Min(layout.Height, view.Y + view.TranslationY + view.Height);
            return new Rectangle(left, top, Math.Max(0, right - left), Math.Max(0, bottom - top));
        }

        /// <summary>A web view loads its source once it is on screen, telling the app as Android's WebViewClient does.</summary>
        void Load(WebView web)
        {
            var address = web.Source is UrlWebViewSource url ? url.Url : web.Source is HtmlWebViewSource html ? html.BaseUrl ?? "about:blank" : null;
            if (address == null || LoadedSources.TryGetValue(web, out var loaded) && loaded == web.Source)
                return;
            if (loaded == null)
            {
                // As Android's renderer: the script the app runs in the page (printed), and the content height it asks for (a line per block of the HTML).
                ((IWebViewController)web).EvalRequested += (sender, e) => Bill.Host.Services.DeviceLog.Show("web page runs " + e.Script);
                ((IWebViewController)web).EvaluateJavaScriptRequested += script => Task.FromResult(!script.Contains("offsetHeight") ? "null"
                    : (16 + 20 * Regex.Matches((web.Source as HtmlWebViewSource)?.Html ?? "", "<(br|p|tr|li|div|h[1-6])\\b", RegexOptions.IgnoreCase).Count).ToString(CultureInfo.InvariantCulture));
            }
            LoadedSources.AddOrUpdate(web, web.Source);
            Navigate(web, address, false);
            Loaded = true;
        }

        /// <summary>The web page goes to link: Navigating (the app may cancel it), then Navigated.</summary>
        static void Navigate(WebView web, string link, bool followed)
        {
            var controller = (IWebViewController)web;
            var source = followed ? new UrlWebViewSource { Url = link } : web.Source;
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, link);
            controller.SendNavigating(navigating);
            if (navigating.Cancel)
                return;
            if (followed)
            {
                LoadedSources.AddOrUpdate(web, source);
                web.Source = source;
            }
            // Navigated always reports Success here and no page content is fetched or shown,
            // whereas an Android WebView loads the address and can report a failed navigation.
            controller.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, link, WebNavigationResult.Success));
        }

        void RenderListView(ListView list, int depth)
        {
            if (list.Header is View header) Walk(header, depth, false);
            var templated = list.TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                for (int g = 0; g < templated.Count; g++)
                {
                    var group = ((ITemplatedItemsList<Cell>)templated).GetGroup(g);
                    RenderCell(list, group.HeaderContent, depth, null);
                    int groupIndex = g;
                    // Each group draws at most ListMax of its rows, so rows after that have no
                    // number and cannot be tapped here, whereas an Android list brings every row
                    // into view as the user scrolls.
                    for (int i = 0; i < Math.Min(group.Count, ListMax); i++)
                    {
                        int index = i;
                        var cell = group[i];
                        RenderCell(list, cell, depth + 1, () => list.NotifyRowTapped(groupIndex, index, cell));
                    }
                }
            }
            else
            {
                // Only the first ListMax rows are drawn and numbered, so later rows cannot be
                // tapped here, unlike an Android list, where scrolling reaches every row.
                for (int i = 0; i < Math.Min(templated.Count, ListMax); i++)
                {
                    int index = i;
                    var cell = templated[i];
                    RenderCell(list, cell, depth, () => list.NotifyRowTapped(index, cell));
                }
                if (templated.Count > ListMax) Line(depth, "... " + (templated.Count - ListMax) + " more rows");
            }
            if (list.Footer is View footer) Walk(footer, depth, false);
        }

        void RenderCell(ListView list, Cell cell, int depth, Action tap)
        {
            string text = cell is TextCell textCell ? textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? "" : " / " + textCell.Detail)
                        : cell is ViewCell viewCell ? Summary(viewCell.View) : cell.BindingContext?.ToString();
            if (tap == null)
                Line(depth, "# " + text);
            else
                Action(depth, "row: " + text, cell, tap);
            if (cell is ViewCell withView && withView.View != null)
                Walk(withView.View, depth + 1, true);
        }

        void RenderItemsView(ItemsView items, int depth)
        {
            var structured = items as StructuredItemsView;
            if (structured != null) RenderTemplated(structured.Header, structured.HeaderTemplate, items, depth);
            var source = (items.ItemsSource ?? Array.Empty<object>()).Cast<object>().ToList();
            Prune(items, source);
            if (source.Count == 0)
                RenderTemplated(items.EmptyView, items.EmptyViewTemplate, items, depth);
            var grouped = items as GroupableItemsView;
            int shown = 0;
            foreach (var item in source)
            {
                // Only the first ListMax entries of the source are drawn, so later items cannot be
                // selected or tapped here, whereas an Android CollectionView shows them as the
                // user scrolls.
                if (shown++ >= ListMax) { Line(depth, "... " + (source.Count - ListMax) + " more items"); break; }
                if (grouped != null && grouped.IsGrouped && item is IEnumerable group)
                {
                    RenderTemplated(item, grouped.GroupHeaderTemplate, items, depth);
                    foreach (var inner in group)
                        RenderItem(items, inner, depth + 1);
                    RenderTemplated(grouped.GroupFooterTemplate == null ? null : item, grouped.GroupFooterTemplate, items, depth);
                }
                else
                    RenderItem(items, item, depth);
            }
            if (structured != null) RenderTemplated(structured.Footer, structured.FooterTemplate, items, depth);
        }

        void RenderItem(ItemsView items, object item, int depth)
        {
            var view = ItemView(items, item, items.ItemTemplate);
            var selectable = items as SelectableItemsView;
            if (selectable != null && selectable.SelectionMode != SelectionMode.None)
            {
                bool selected = selectable.SelectionMode == SelectionMode.Single ? Equals(selectable.SelectedItem, item) : selectable.SelectedItems.Contains(item);
                Action(depth, "item: " + (selected ? "(selected) " : "") + (view == null ? item?.ToString() : Summary(view)), item, () =>
                {
                    if (selectable.SelectionMode == SelectionMode.Single) selectable.SelectedItem = item;
                    else if (selectable.SelectedItems.Contains(item)) selectable.SelectedItems.Remove(item);
                    else selectable.SelectedItems.Add(item);
                });
                if (view != null) Walk(view, depth + 1, true);
            }
            else if (view == null)
                Line(depth, "- " + item);
            else
                Walk(view, depth, false);
        }

        void RenderCarousel(CarouselView carousel, int depth)
        {
            var source = (carousel.ItemsSource ?? Array.Empty<object>()).Cast<object>().ToList();
            Prune(carousel, source);
            if (source.Count == 0)
                return;
            int position = Math.Max(0, Math.Min(carousel.Position, source.Count - 1));
            Line(depth, "carousel: page " + (position + 1) + "/" + source.Count);
            var view = ItemView(carousel, source[position], carousel.ItemTemplate);
            if (view == null) Line(depth + 1, source[position]?.ToString());
            else Walk(view, depth + 1, false);
            if (position > 0) Action(depth, "carousel: previous page", carousel, () => carousel.Position = position - 1);
            if (position < source.Count - 1) Action(depth, "carousel: next page", carousel, () => carousel.Position = position + 1);
        }

        /// <summary>A header, footer or empty view: a view as it is, a text, or a template made for the value.</summary>
        void RenderTemplated(object value, DataTemplate template, Element container, int depth)
        {
            if (value is View view)
            {
                // Android's items view adapter makes a view given as header, footer or empty view a logical
                // child of the items view, so it takes the items view's binding context.
                if (container is ItemsView items && view.Parent != items)
                    items.AddLogicalChild(view);
                Walk(view, depth, false);
            }
            else if (template != null)
            {
                var made = ItemView(container, value ?? container.BindingContext, template);
                if (made != null) Walk(made, depth, false);
            }
            else if (value != null)
                Line(depth, value.ToString());
        }

        /// <summary>The view the item template makes for item, with the item as its BindingContext.</summary>
        static View ItemView(Element container, object item, DataTemplate template)
        {
            if (template == null || item == null)
                return null;
            var views = ItemViews.GetOrCreateValue(container);
            var key = (item, template);
            if (views.TryGetValue(key, out var view))
                return view;
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, container);
            view = template?.CreateContent() as View;
            if (view == null)
                return null;
            view.BindingContext = item;
            view.Parent = container;
            views[key] = view;
            return view;
        }

        /// <summary>Forgets the views of items no longer in the list (a group's items stay while the group does).</summary>
        static void Prune(Element container, List<object> source)
        {
            if (!ItemViews.TryGetValue(container, out var views))
                return;
            var keep = new HashSet<object>(source.Concat(source.OfType<IEnumerable>().Where(g => !(g is string)).SelectMany(g => g.Cast<object>())));
            foreach (var gone in views.Keys.Where(k => !keep.Contains(k.Item1)).ToList())
                views.Remove(gone);
        }

        /// <summary>The texts shown inside element, on one line.</summary>
        static string Summary(Element element)
        {
            var texts = new List<string>();
            void Collect(Element e)
            {
                if (e == null || e is VisualElement v && !v.IsVisible) return;
                if (e is Label label) texts.Add(LabelText(label));
                else if (e is Button button) texts.Add(button.Text);
                else if (e is ItemsView || e is ListView) return;
                foreach (var child in e.LogicalChildren) if (!Covered(child)) Collect(child);
            }
            Collect(element);
            var summary = string.Join(" | ", texts.Where(t => !string.IsNullOrWhiteSpace(t)).Select(t => t.Replace('\n', ' ').Trim()));
            if (summary.Length == 0 && element is View view) summary = Name(view, (view as Image)?.Source);
            return summary.Length > 100 ? summary.Substring(0, 97) + "..." : summary;
        }

        static string LabelText(Label label) =>
            label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;

        static string Name(View view, ImageSource source) =>
            view.AutomationId ?? (source as FileImageSource)?.File ?? (source as UriImageSource)?.Uri?.ToString() ?? view.ClassId ?? view.StyleId ?? view.GetType().Name;

        static string Disabled(VisualElement element) => element.IsEnabled ? "" : " (disabled)";

        void Line(int depth, string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
                _out.Append(' ', depth * 2).AppendLine(text.Replace("\n", "\n" + new string(' ', depth * 2)));
        }

        void Action(int depth, string text, object target, Action tap) => Add(depth, text, target, tap, null);

        void Add(int depth, string text, object target, Action tap, Action<string> type, Action<Point> tapAt = null, Action<int> move = null)
        {
            var item = new Item { Number = _items.Count + 1, Text = text, Target = target, Tap = tap, Type = type, TapAt = tapAt, Move = move };
            _items.Add(item);
            _out.Append(' ', depth * 2).Append('[').Append(item.Number).Append("] ").AppendLine(text);
        }
    }
}
