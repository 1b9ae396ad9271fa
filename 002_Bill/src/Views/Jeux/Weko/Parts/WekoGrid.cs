/*
 * Lays out a number-picking grid of circle items, five per row, and caps how many numbers can be
 * chosen. Changing GridSize rebuilds the items after a short delay on the UI thread and fades the
 * grid in. Items report taps through AddNumber and RemoveNumber, which keep SelectedItems and each
 * item's active state in step: reaching MaxSelection deactivates all items, and dropping below it
 * reactivates them.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.Views.Jeux.Weko.Parts
{
    public class WekoGrid : Grid
    {
        /// <summary>
        /// Side length of each column and row; each circle's corner radius is derived from it.
        /// </summary>
        private const int ItemSize = 36;
        private const int ColumnCount = 5;

        /// <summary>
        /// Number of items to draw; each change to a different value triggers a full rebuild
        /// through GridSizeChanged.
        /// </summary>
        public static readonly BindableProperty GridSizeProperty
            = BindableProperty.Create(propertyName: nameof(GridSize),
                returnType: typeof(int),
                defaultValue: 0,
                declaringType: typeof(WekoGrid),
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: GridSizeChanged);

        public int GridSize
        {
            get => (int)GetValue(GridSizeProperty);
            set => SetValue(GridSizeProperty, value);
        }

        public static readonly BindableProperty MaxSelectionProperty
            = BindableProperty.Create(propertyName: nameof(MaxSelection),
                returnType: typeof(int),
                defaultValue: 5,
                declaringType: typeof(WekoGrid),
                defaultBindingMode: BindingMode.TwoWay);

        public int MaxSelection
        {
            get => (int)GetValue(MaxSelectionProperty);
            set => SetValue(MaxSelectionProperty, value);
        }


        public static readonly BindableProperty SelectedItemsProperty
            = BindableProperty.Create(propertyName: nameof(SelectedItems),
                returnType: typeof(ObservableCollection<int>),
                defaultValue: new ObservableCollection<int>(),
                declaringType: typeof(WekoGrid),
                defaultBindingMode: BindingMode.TwoWay);

        public ObservableCollection<int> SelectedItems
        {
            get => (ObservableCollection<int>)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }


        public WekoGrid()
        {
            RowSpacing = 18;
            ColumnSpacing = 24;
        }

        private static void GridSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((WekoGrid)bindable).GenerateGrid();
        }

        private void GenerateGrid()
        {
            // Hides the grid at once so the rebuild is not seen; the fade at the end brings it
            // back.
            Opacity = 0;
            Task.Factory.StartNew(async () =>
            {
                // Waits off the UI thread, then hands the rebuild back to the UI thread, where
                // views must be changed.
                await Task.Delay(500);

                ThreadHelper.InvokeOnUIThread(
                    () =>
                    {
                        BatchBegin();

                        Children.Clear();
                        ColumnDefinitions.Clear();
                        RowDefinitions.Clear();

                        for (var c = 0; c < ColumnCount; c++)
                        {
                            ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(ItemSize)});
                        }

                        // Rounds up so a partial last row still gets a row: GridSize 12 gives
                        // ceil(12 / 5) = 3 rows.
                        var rowCount = (int)Math.Ceiling((double)GridSize / (double)ColumnCount);
                        for (var r = 0; r < rowCount; r++)
                        {
                            RowDefinitions.Add(new RowDefinition { Height = new GridLength(ItemSize) });
                        }

                        for (var i = 0; i < GridSize; i++)
                        {
                            var item = new WekoGridItem
                            {
                                Number = i + 1,
                                Circle =
                                {
                                    CornerRadius = ItemSize/2
                                }
                            };
                            // Fills left to right, then top to bottom: index 7 (number 8) goes to
                            // column 7 % 5 = 2, row 7 / 5 = 1.
                            Children.Add(item, i % ColumnCount, i / ColumnCount);
                        }

                        BatchCommit();

                        this.FadeTo(1, 1000);
                    },
                    false);
            });
        }

        /// <summary>
        /// Called by an item after it marks itself selected. The number is stored only while below
        /// the cap; once the count reaches MaxSelection every item is deactivated, yet selected
        /// ones stay tappable because WekoGridItem keeps them enabled. With MaxSelection 5, the
        /// fifth pick greys out the rest.
        /// </summary>
        internal void AddNumber(int number)
        {
            if (SelectedItems.Count < MaxSelection)
            {
                SelectedItems.Add(number);
            }

            if (SelectedItems.Count >= MaxSelection)
            {
                DeactivateChildren();
            }
        }

        internal void RemoveNumber(int number)
        {
            // Checked before removing, so reactivation happens on the call that leaves the full
            // state; removing first would give 4 of 5 and skip it.
            if (SelectedItems.Count == MaxSelection)
            {
                ActivateChildren();
            }

            SelectedItems.Remove(number);
        }

        private void ActivateChildren()
        {
            // Casting every child holds because GenerateGrid adds only WekoGridItem children.
            foreach (var item in Children)
            {
                ((WekoGridItem) item).IsActive = true;
            }
        }

        private void DeactivateChildren()
        {
            foreach (var item in Children)
            {
                ((WekoGridItem) item).IsActive = false;
            }
        }
    }
}
