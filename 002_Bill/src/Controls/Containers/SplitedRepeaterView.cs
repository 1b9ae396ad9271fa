/*
 * Builds one templated view for each item of a bound list and lays them out in a grid. The grid
 * has ColumnCount equal-width columns, filled left to right and then row by row. A change to
 * IsVisible or ItemsSource rebuilds every child from scratch inside a layout batch, with the work
 * passed to ThreadHelper.InvokeOnUIThread. Each child gets its item as binding context, plus a tap
 * recognizer that hands the item to ItemTappedCommand. Children can also start transparent and
 * fade in one after another.
 */
using Bill.Core;
using Bill.Utils.Helpers;
using System;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Utils.Helpers;
using Bill.Business.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.Controls.Containers
{
    public class SplitedRepeaterView: Grid
    {
        /// <summary>
        /// A plain property, not bindable, so setting it does not rebuild the grid; it may hold a
        /// DataTemplateSelector, which then picks a template for each item.
        /// </summary>
        public DataTemplate ItemTemplate { get; set; }

        public IList ItemsSource
        {
            get => (IList) GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(SplitedRepeaterView));

        public Command ItemTappedCommand
        {
            get => (Command)GetValue(ItemTappedCommandProperty);
            set => SetValue(ItemTappedCommandProperty, value);
        }

        public static readonly BindableProperty ItemTappedCommandProperty =
            BindableProperty.Create(nameof(ItemTappedCommand), typeof(Command), typeof(SplitedRepeaterView));

        public int ColumnCount
        {
            get => (int)GetValue(ColumnCountProperty);
            set => SetValue(ColumnCountProperty, value);
        }

        public static readonly BindableProperty ColumnCountProperty =
            BindableProperty.Create(nameof(ColumnCount), typeof(int),
                typeof(SplitedRepeaterView), 2);

        public bool AppearIsAnimated
        {
            get => (bool)GetValue(AppearIsAnimatedProperty);
            set => SetValue(AppearIsAnimatedProperty, value);
        }

        public static readonly BindableProperty AppearIsAnimatedProperty =
            BindableProperty.Create(nameof(AppearIsAnimated), typeof(bool),
                typeof(SplitedRepeaterView));

        public double RowHeight
        {
            get => (double)GetValue(RowHeightProperty);
            set => SetValue(RowHeightProperty, value);
        }

        /// <summary>
        /// The default of -1 makes rows size to their content; any value above -1 becomes a fixed
        /// height for every row.
        /// </summary>
        public static readonly BindableProperty RowHeightProperty =
            BindableProperty.Create(nameof(RowHeight), typeof(double),
                typeof(SplitedRepeaterView), -1.0);

        public SplitedRepeaterView()
        {
            InitializeItems();
        }

        /// <summary>
        /// Only IsVisible and ItemsSource trigger a rebuild; new values for ColumnCount, RowHeight
        /// or AppearIsAnimated take effect at the next rebuild.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(IsVisible) || propertyName == nameof(ItemsSource))
            {
                InitializeItems();
            }
        }

        private void InitializeItems()
        {
            // Hidden views are not built; making the view visible again raises IsVisible and
            // rebuilds it here.
            if (!IsVisible)
            {
                return;
            }

            // With no children there is nothing to clear, so a null or empty source is skipped; if
            // children exist, the rebuild still runs so they get removed.
            if (!Children.Any())
            {
                if (ItemsSource == null || ItemsSource.Count==0)
                {
                    return;
                }
            }

            ThreadHelper.InvokeOnUIThread(
                () =>
                {
                    // Batching holds back layout until BatchCommit, which both exit paths below
                    // call.
                    BatchBegin();

                    Children.Clear();
                    if (ItemsSource == null)
                    {
                        BatchCommit();
                        return;
                    }

                    ColumnDefinitions = new ColumnDefinitionCollection();
                    for (var i = 0; i < ColumnCount; i++)
                    {
                        ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    }

                    RowDefinitions = new RowDefinitionCollection();
                    // Dividing as float rounds the row count up: 5 items in 2 columns gives 2.5,
                    // so rows 0, 1 and 2 are added.
                    for (var i = 0; i < ItemsSource.Count / (float) ColumnCount; i++)
                    {
                        if (RowHeight <= -1)
                        {
                            RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                        }
                        else
                        {
                            RowDefinitions.Add(new RowDefinition { Height = new GridLength(RowHeight, GridUnitType.Absolute) });
                        }
                    }

                    var templateSelector = ItemTemplate as DataTemplateSelector;
                    for (var i = 0; i < ItemsSource.Count; i++)
                    {
                        var item = ItemsSource[i];
                        View view = null;
                        if (templateSelector == null)
                        {
                            view = (View) ItemTemplate.CreateContent();
                        }
                        else
                        {
                            // The selector is given a null container, so it can choose only from
                            // the item.
                            view = (View) templateSelector.SelectTemplate(item, null).CreateContent();
                        }

                        view.BindingContext = item;
                        if (AppearIsAnimated)
                        {
                            // Starts invisible so FadeInItemsAsync can reveal it after layout.
                            view.Opacity = 0;
                        }
                        view.GestureRecognizers.Add(
                            new TapGestureRecognizer
                            {
                                Command = new Command(ItemTapped),
                                CommandParameter = view.BindingContext
                            });

                        // With 2 columns, item index 5 lands in column 1, row 2.
                        Grid.SetColumn(view, i % ColumnCount);
                        Grid.SetRow(view, i / ColumnCount);
                        Children.Add(view);
                    }

                    BatchCommit();

                    if (AppearIsAnimated)
                    {
                        FadeInItemsAsync().FireAndForget();
                    }
                });
        }

        private async Task FadeInItemsAsync()
        {
            // Each fade is awaited, so children appear one at a time: child k starts fading after
            // 90 + 60(k+1) + 140k ms, which is 550 ms for index 2.
            await Task.Delay(90);
            for (var index = 0; index < Children.Count; index++)
            {
                await Task.Delay(60);
                // A rebuild during the awaits can clear Children, so the index is checked again
                // before use.
                if (index < Children.Count)
                {
                    await Children[index].FadeTo(1, 140, Easing.CubicInOut);
                }
            }
        }

        private void ItemTapped(object obj)
        {
            // Receives the tapped view's item and does nothing if no command is bound.
            ItemTappedCommand?.Execute(obj);
        }
    }
}
