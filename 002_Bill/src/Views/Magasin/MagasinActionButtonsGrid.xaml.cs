/*
 * Grid that rebuilds its columns whenever its width changes, giving each visible child its own
 * equal star-width column.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Bill.Views.Magasin
{
	public class MagasinActionButtonsGrid : Grid
	{
		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);

			if (propertyName == "Width")
			{
				UpdateColumns();
			}
		}

		void UpdateColumns()
		{
			// Rebuilds from scratch in child order: with four children of which one is hidden,
			// three columns are created at indexes 0 to 2, and the hidden child keeps its previous
			// column.
			ColumnDefinitions.Clear();
			var visibleChilds = this.Children.Where(childControl => childControl.IsVisible);

			foreach (var childControl in visibleChilds)
			{
				ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				SetColumn(childControl, ColumnDefinitions.Count - 1);
			}
		}
	}
}
