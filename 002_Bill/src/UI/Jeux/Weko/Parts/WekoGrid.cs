/*
 * Shows a bindable grid of numbered circular items from which the user picks up to MaxSelection
 * numbers. Setting GridSize hides the grid, waits 500 ms on a background task, then rebuilds it on
 * the UI thread and fades it back in. Each WekoGridItem reports taps back through AddNumber and
 * RemoveNumber, which keep SelectedItems current. When the selection is full, every item is made
 * inactive, and removing a number from a full selection makes them all active again.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Bill.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.UI.Jeux.Weko.Parts
{
	public class WekoGrid : Grid
	{
		public static readonly BindableProperty GridSizeProperty = BindableProperty.Create(
			nameof(GridSize),
			typeof(int),
			typeof(WekoGrid),
			0,
			BindingMode.TwoWay,
			null,
			GridSizeChanged);

		public static readonly BindableProperty MaxSelectionProperty = BindableProperty.Create(
			nameof(MaxSelection),
			typeof(int),
			typeof(WekoGrid),
			5,
			BindingMode.TwoWay);

		public static readonly BindableProperty SelectedItemsProperty = BindableProperty.Create(
			nameof(SelectedItems),
			typeof(ObservableCollection<int>),
			typeof(WekoGrid),
			new ObservableCollection<int>(),
			BindingMode.TwoWay,
			propertyChanged: null);

		private const int ItemSize = 36;
		private const int ColumnCount = 5;

		public int GridSize
		{
			get => (int)GetValue(GridSizeProperty);
			set => SetValue(GridSizeProperty, value);
		}

		public int MaxSelection
		{
			get => (int)GetValue(MaxSelectionProperty);
			set => SetValue(MaxSelectionProperty, value);
		}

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

		/// <summary>
		/// Runs on every GridSize change, including a change to 0, which leaves no rows and no
		/// items.
		/// </summary>
		static void GridSizeChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var grid = (WekoGrid)bindable;
			grid.GenerateGrid();
		}

		void GenerateGrid()
		{
			// Keeps the grid hidden while it is rebuilt; the FadeTo call at the end makes it
			// visible again.
			Opacity = 0d;
			Task.Factory.StartNew(async () =>
			{
				await Task.Delay(500);
				ThreadHelper.InvokeOnUIThread(() =>
				{
					BatchBegin();
					Children.Clear();
					ColumnDefinitions.Clear();
					RowDefinitions.Clear();

					// Column and row definitions are cleared first, so each GridSize
					// change rebuilds them.
					for (var i = 0; i < ColumnCount; i++)
					{
						ColumnDefinitions.Add(new ColumnDefinition
						{
							Width = new GridLength(ItemSize)
						});
					}

					// Rounds up so a partial last row still gets a row, for example 12 items / 5
					// columns = 2.4, giving 3 rows.
					var rows = (int)Math.Ceiling(GridSize / (double)ColumnCount);
					for (var i = 0; i < rows; i++)
					{
						RowDefinitions.Add(new RowDefinition
						{
							Height = new GridLength(ItemSize)
						});
					}

					for (var i = 0; i < GridSize; i++)
					{
						var gridItem = new WekoGridItem
						{
							Number = i + 1,
							Circle =
							{
								CornerRadius = ItemSize / 2
							}
						};
						// Fills the grid row by row, for example item index 7 goes to column 7 % 5
						// = 2 and row 7 / 5 = 1.
						Children.Add(gridItem, i % ColumnCount, i / ColumnCount);
					}

					BatchCommit();

					this.FadeTo(1, 1000);
				});
			});
		}

		internal void AddNumber(int number)
		{
			if (SelectedItems.Count < MaxSelection)
			{
				SelectedItems.Add(number);
			}

			// Checked even when the add was skipped, so a selection that is already full keeps the
			// items inactive.
			if (SelectedItems.Count >= MaxSelection)
			{
				DeactivateChildren();
			}
		}

		internal void RemoveNumber(int number)
		{
			// Checked before the removal, because only a selection at exactly MaxSelection had its
			// items deactivated.
			if (SelectedItems.Count == MaxSelection)
			{
				ActivateChildren();
			}
			SelectedItems.Remove(number);
		}

		void ActivateChildren()
		{
			foreach (var child in Children)
			{
				var item = (WekoGridItem)child;
				item.IsActive = true;
			}
		}

		/// <summary>
		/// Selected items stay tappable, because WekoGridItem enables itself while IsSelected is
		/// true, so they can still be deselected.
		/// </summary>
		void DeactivateChildren()
		{
			foreach (var child in Children)
			{
				var item = (WekoGridItem)child;
				item.IsActive = false;
			}
		}
	}
}
