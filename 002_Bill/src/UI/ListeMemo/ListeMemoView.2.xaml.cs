using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Bill.Behaviors;
using Bill.Controls;
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.UI.ListeMemo
{
    public partial class ListeMemoView : TabContentView
    {
        private sealed partial class im
        {
            /// <summary>
            /// Builds one memo row in code: a grid of a 30-wide checkbox column, a star content
            /// column and a 22-wide delete column. Each call returns a fresh tree, so one call per
            /// row and no shared controls.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Commands are bound through this named view's BindingContext, because each row's
                // own BindingContext is its item. If the name is absent from every parent scope,
                // FindByName throws and no row is built.
                var listeMemoViewInstance = FindByName("ListeMemoViewInstance");

                var grid = new Grid
                {
                    Padding = new Thickness(5, 0, 15, 0),
                    HeightRequest = 60,
                    ColumnSpacing = 0,
                    BackgroundColor = Color.White
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(22) });

                var checkBox = new CheckBox();
                checkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsSelected"));
                var checkedChangedBehavior = new EventToCommandBehavior();
                checkedChangedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "CheckedChanged");
                checkedChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.IsSelectedChangedCommand", source: listeMemoViewInstance));
                // Binding "." passes the row's item itself, so the command knows which entry was
                // ticked. The delete, unfocus and navigate commands below follow the same pattern.
                checkedChangedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
                checkBox.Behaviors.Add(checkedChangedBehavior);
                grid.Children.Add(checkBox);

                var contentGrid = new Grid
                {
                    Margin = new Thickness(5, 0, 15, 0),
                    VerticalOptions = LayoutOptions.Center,
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    IsClippedToBounds = true
                };
                Grid.SetColumn(contentGrid, 1);
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition());
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                contentGrid.RowDefinitions.Add(new RowDefinition());
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                // Created early because the label triggers below bind to its IsFocused. The entry
                // is added to the grid last, so it is drawn over the labels in the same cell.
                var memoEntry = new NoBorderEntry { StyleId = "MemoEntry" };

                var entryNameLabel = new Label
                {
                    Padding = new Thickness(0, 0, 0, 3),
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = FindResource<double>("FontSizeSubtitle1"),
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                // The label and the entry only show while the item is not ticked. The
                // struck-through label takes their place when it is.
                entryNameLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected", converter: FindResource<IValueConverter>("BoolToReversedBoolConverter")));
                entryNameLabel.SetBinding(Label.TextProperty, new Binding("EntryName"));
                // While the entry has focus, the label beneath it is hidden by opacity rather than
                // visibility, so the cell keeps its size. The trigger compares against the string
                // "True", so the bound bool has to match that text.
                var entryNameFocusedTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsFocused", source: memoEntry),
                    Value = "True"
                };
                entryNameFocusedTrigger.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0d });
                entryNameLabel.Triggers.Add(entryNameFocusedTrigger);
                contentGrid.Children.Add(entryNameLabel);

                var selectedEntryNameLabel = new Label
                {
                    Padding = new Thickness(0, 0, 0, 3),
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = FindResource<double>("FontSizeSubtitle1"),
                    LineBreakMode = LineBreakMode.TailTruncation,
                    TextDecorations = TextDecorations.Strikethrough
                };
                selectedEntryNameLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected"));
                selectedEntryNameLabel.SetBinding(Label.TextProperty, new Binding("EntryName"));
                contentGrid.Children.Add(selectedEntryNameLabel);

                var complementFrame = new Frame
                {
                    Margin = new Thickness(5, 0, 0, 0),
                    Padding = new Thickness(0),
                    BackgroundColor = FindResource<Color>("TormeliaBackgroundColor"),
                    CornerRadius = 6,
                    HasShadow = false
                };
                // Column 1 of contentGrid is Auto, so the complement takes only its own width.
                // Spanning both rows keeps it centred beside the name and the origin line.
                Grid.SetColumn(complementFrame, 1);
                Grid.SetRowSpan(complementFrame, 2);
                // Only one of the two complement frames should be visible at a time. That choice
                // comes entirely from the two item properties, not from IsSelected.
                complementFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEntryComplementNormalVisible"));
                var complementLabel = new Label
                {
                    Padding = new Thickness(5, 3),
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = FindResource<double>("FontSizeSubtitle1"),
                    FontFamily = FindResource<string>("SemiBoldFont")
                };
                complementLabel.SetBinding(Label.TextProperty, new Binding("EntryComplement"));
                var complementFocusedTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsFocused", source: memoEntry),
                    Value = "True"
                };
                complementFocusedTrigger.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0d });
                complementLabel.Triggers.Add(complementFocusedTrigger);
                complementFrame.Content = complementLabel;
                contentGrid.Children.Add(complementFrame);

                var strikethroughComplementFrame = new Frame
                {
                    Margin = new Thickness(5, 0, 0, 0),
                    Padding = new Thickness(0),
                    BackgroundColor = FindResource<Color>("TormeliaBackgroundColor"),
                    CornerRadius = 6,
                    HasShadow = false
                };
                // Same placement as the plain complement frame, so either one fills the same spot.
                Grid.SetColumn(strikethroughComplementFrame, 1);
                Grid.SetRowSpan(strikethroughComplementFrame, 2);
                strikethroughComplementFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEntryComplementStrikethroughVisible"));
                var strikethroughComplementLabel = new Label
                {
                    Padding = new Thickness(5, 3),
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = FindResource<double>("FontSizeSubtitle1"),
                    FontFamily = FindResource<string>("SemiBoldFont"),
                    TextDecorations = TextDecorations.Strikethrough
                };
                strikethroughComplementLabel.SetBinding(Label.TextProperty, new Binding("EntryComplement"));
                strikethroughComplementFrame.Content = strikethroughComplementLabel;
                contentGrid.Children.Add(strikethroughComplementFrame);

                // Spans both columns so the editing area covers the name and the complement while
                // typing.
                Grid.SetColumnSpan(memoEntry, 2);
                memoEntry.VerticalOptions = LayoutOptions.Center;
                memoEntry.FontSize = FindResource<double>("FontSizeSubtitle1");
                memoEntry.BackgroundColor = Color.Transparent;
                // The text is transparent when unfocused, so the labels underneath show through.
                // The style trigger makes it black only while focused, which makes tapping the row
                // look like editing in place.
                memoEntry.TextColor = Color.Transparent;
                memoEntry.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected", converter: FindResource<IValueConverter>("BoolToReversedBoolConverter")));
                // TwoWay binding writes typed text back to RawText. The labels show EntryName, so
                // the item presumably derives that from RawText, and ItemUnfocusedCommand runs
                // once editing ends.
                memoEntry.SetBinding(Entry.TextProperty, new Binding("RawText", BindingMode.TwoWay));
                var memoEntryFocusedTrigger = new Trigger(typeof(Entry))
                {
                    Property = VisualElement.IsFocusedProperty,
                    Value = "True"
                };
                memoEntryFocusedTrigger.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = Color.Black });
                var memoEntryStyle = new Style(typeof(Entry));
                memoEntryStyle.Triggers.Add(memoEntryFocusedTrigger);
                memoEntry.Style = memoEntryStyle;
                var unfocusedBehavior = new EventToCommandBehavior();
                unfocusedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Unfocused");
                unfocusedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.ItemUnfocusedCommand", source: listeMemoViewInstance));
                unfocusedBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
                memoEntry.Behaviors.Add(unfocusedBehavior);
                var lengthValidatorBehavior = new EntryLengthValidatorBehavior();
                // Typing is limited to 50 characters.
                lengthValidatorBehavior.MaxLength = 50;
                memoEntry.Behaviors.Add(lengthValidatorBehavior);
                contentGrid.Children.Add(memoEntry);

                var originLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
                // Row 1 is Auto height, so an empty origin line (label hidden, no info image)
                // collapses and the name stays centred.
                Grid.SetRow(originLayout, 1);
                var navigateTap = new TapGestureRecognizer();
                navigateTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.NavigateCommand", source: listeMemoViewInstance));
                navigateTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                originLayout.GestureRecognizers.Add(navigateTap);

                var originLabel = new Label
                {
                    FontSize = FindResource<double>("FontSizeCaption")
                };
                // The label is hidden whenever the converter judges OriginText empty. The tap area
                // stays attached to the layout either way.
                originLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("OriginText", converter: FindResource<IValueConverter>("LabelTextToVisibilityConverter")));
                originLabel.SetBinding(Label.TextProperty, new Binding("OriginText"));
                // The two triggers colour the origin by IsExpired. If IsExpired is neither value,
                // for example null, the label keeps its default colour.
                var notExpiredTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsExpired"),
                    Value = "False"
                };
                notExpiredTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindResource<object>("TormeliaPrimaryColor") });
                originLabel.Triggers.Add(notExpiredTrigger);
                var expiredTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsExpired"),
                    Value = "True"
                };
                expiredTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindResource<object>("ErrorColor") });
                originLabel.Triggers.Add(expiredTrigger);
                originLayout.Children.Add(originLabel);

                var informationImage = new Image
                {
                    Margin = new Thickness(0, 0, 15, 0),
                    WidthRequest = 13,
                    HeightRequest = 15,
                    VerticalOptions = LayoutOptions.Center,
                    Source = "compte_informationPerso_information"
                };
                informationImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsNavigable"));
                originLayout.Children.Add(informationImage);

                contentGrid.Children.Add(originLayout);
                grid.Children.Add(contentGrid);

                var deleteImage = new Image
                {
                    WidthRequest = 16,
                    HeightRequest = 19,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    InputTransparent = true,
                    Source = "icone_memo_suppr"
                };
                Grid.SetColumn(deleteImage, 2);
                grid.Children.Add(deleteImage);

                var deleteButton = new Button
                {
                    Margin = new Thickness(-10, 0),
                    BackgroundColor = Color.Transparent
                };
                Grid.SetColumn(deleteButton, 2);
                deleteButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.DeleteItemCommand", source: listeMemoViewInstance));
                deleteButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                grid.Children.Add(deleteButton);

                return grid;
            }

            /// <summary>
            /// Walks parentValues in order and returns the first name-scope match. It throws rather
            /// than returning null, so a missing name fails loudly while the template is being
            /// built.
            /// </summary>
            private object FindByName(string name)
            {
                foreach (var parent in parentValues)
                {
                    var bindable = parent as BindableObject;
                    var nameScope = bindable != null ? NameScope.GetNameScope(bindable) : null;
                    var found = nameScope?.FindByName(name);
                    if (found != null)
                        return found;
                }
                throw new InvalidOperationException($"Can not find the object referenced by `{name}`");
            }

            /// <summary>
            /// Looks for a StaticResource in the parents first, then in Application resources. The
            /// first dictionary holding the key wins, even if its value has the wrong type.
            /// </summary>
            private T FindResource<T>(string key)
            {
                object value = null;
                var found = false;
                foreach (var parent in parentValues)
                {
                    var resourcesProvider = parent as IResourcesProvider;
                    // Resources are read only once created, so this lookup does not create an
                    // empty dictionary on every parent. A parent that is itself a
                    // ResourceDictionary is searched directly.
                    var resources = resourcesProvider != null && resourcesProvider.IsResourcesCreated ? resourcesProvider.Resources : parent as ResourceDictionary;
                    if (resources != null && resources.TryGetValue(key, out value))
                    {
                        found = true;
                        break;
                    }
                }
                // The application fallback applies only when nothing was found, and only if an
                // Application exists. Otherwise a missing key throws KeyNotFoundException.
                if (!found && Application.Current != null)
                    found = Application.Current.Resources.TryGetValue(key, out value);
                if (!found)
                    throw new KeyNotFoundException($"StaticResource not found for key {key}");

                if (value is T typed)
                    return typed;
                // Converts through a static op_Implicit declared on the value's runtime type and
                // returning T exactly. A null value skips this and is cast as is.
                var implicitOperator = value?.GetType().GetRuntimeMethods().FirstOrDefault(method => method.IsStatic && method.Name == "op_Implicit" && method.ReturnType == typeof(T));
                if (implicitOperator != null)
                    return (T)implicitOperator.Invoke(null, new[] { value });
                // Any other mismatch throws InvalidCastException here. For a value-type T, a found
                // null value also fails at this cast.
                return (T)value;
            }
        }
    }
}
