/*
 * Places each child of the grid in reading order across its column definitions, adding rows as
 * needed and dropping the rows when the bindable items source changes.
 */
using Xamarin.Forms;
using System.Runtime.CompilerServices;

namespace Bill.Views.PriseRendezVous.PrestationDateAndTimeSelection
{
    public partial class PrestationTimeChoiceTiles : Grid
    {
        public PrestationTimeChoiceTiles()
        {
            InitializeComponent();
        }

        protected override void OnChildAdded(Element child)
        {
            // automatically add RowDefinitions as needed.
            base.OnChildAdded(child);
            var columnCount = ColumnDefinitions.Count;
            var index = Children.IndexOf((View)child);
            // With 3 columns, index 7 gives row 7 / 3 = 2 and column 7 - 6 = 1.
            var rowIndex = index / columnCount;
            var columnIndex = index - (rowIndex * columnCount);
            if (RowDefinitions.Count <= rowIndex)
            {
                // Auto height sizes each added row to its content.
                RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            SetRow((BindableObject)child, rowIndex);
            SetColumn((BindableObject)child, columnIndex);
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // handle replacing RowDefinitions when ItemsSource is replaced
            base.OnPropertyChanged(propertyName);
            // Clearing lets OnChildAdded rebuild the rows from row 0 as the new items' views are
            // added.
            if (propertyName == BindableLayout.ItemsSourceProperty.PropertyName)
                RowDefinitions.Clear();
        }
    }
}
