/*
 * Shows or hides the quick access tiles by which services are activated, then rebuilds the grid so
 * the visible tiles fill it. The constructor lays it out once, and UpdateLayout can be called
 * again to refresh.
 */
using System.Linq;
using Bill.Business.Models.Services;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Home.QuickAccess
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class QuickAccessView
	{
		public QuickAccessView()
		{
			InitializeComponent();
			UpdateLayout();
		}

		public void UpdateLayout()
		{
            bool twoRowsLayout = false;
            MesRecettes.IsVisible = ServiceDescriptor.MES_RECETTES.IsActivated();
            // The scan tile also needs a current account.
            ScanAchat.IsVisible = ServiceDescriptor.SCAN_ACHAT.IsActivated() && AppContext.Context.CurrentAccount != null;
            FileAttente.IsVisible = ServiceDescriptor.GET_FILES_AND_TICKET_ATTENTE.IsActivated();

            var visibleChildren = Children.Where(childControl => childControl.IsVisible).ToList();
            RowDefinitions.Clear();
            ColumnDefinitions.Clear();

            // Hidden tiles are reset too, so none keeps a cell from an earlier layout.
            Children.ForEach(childControl =>
            {
                SetColumn(childControl, 0);
                SetRow(childControl, 0);
            });

            RowDefinitions.Add(new RowDefinition { Height = 172 });
            int tileColumnIndex = 0;
            int tileRowIndex = 0;

            // Four visible tiles become two rows of two, placed at (0,0), (0,1), (1,0) and (1,1).
            if (visibleChildren.Count > 3)
            {
                twoRowsLayout = true;
                RowDefinitions.Add(new RowDefinition { Height = 172 });
            }

            visibleChildren.ForEach(tile =>
            {

                if (twoRowsLayout && tileColumnIndex == 2)
                {
                    tileColumnIndex = 0;
                    tileRowIndex++;
                }

                // Columns are added only as tiles reach them, so three tiles get three equal star
                // columns.
                if (tileColumnIndex == ColumnDefinitions.Count)
                {
                    ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                }

                SetRow(tile, tileRowIndex);

                SetColumn(tile, tileColumnIndex++);
            });
		}
	}
}
