/*
 * Lays out the home screen's quick-access tiles in a grid, showing only the tiles whose services
 * are activated. The constructor builds the XAML and then calls UpdateLayout, which can be called
 * again later to recompute visibility, rebuild the row and column definitions and reposition the
 * visible tiles. Up to three visible tiles share one row.
 */
using Bill.Models.Services;
using Bill.Ressources.Texts;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Home.QuickAccess
{

    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home_QuickAccess : Grid
    {
        public Home_QuickAccess()
        {
            InitializeComponent();
            UpdateLayout();
        }

        public void UpdateLayout()
        {
            bool twoRowsLayout = false;

            MesRecettes.IsVisible = ServiceDescriptor.MES_RECETTES.IsActivated();
            // This tile also needs a current account, not just an activated service.
            ScanAchat.IsVisible = ServiceDescriptor.SCAN_ACHAT.IsActivated() && App.AppContext.CurrentAccount != null;
            FileAttente.IsVisible = ServiceDescriptor.GET_FILES_AND_TICKET_ATTENTE.IsActivated();

            // Remove not visible controls
            List<View> activatedControls = this.Children.Where(childControl => childControl.IsVisible).ToList();

            // Clear the layout
            this.RowDefinitions.Clear();
            this.ColumnDefinitions.Clear();

            // Reset layout
            this.Children.ForEach(childControl =>
            {
                // Hidden children are reset too, since this runs on all children.
                Grid.SetColumn(childControl, 0);
                Grid.SetRow(childControl, 0);
            });

            this.RowDefinitions.Add(new RowDefinition() { Height = 172 });

            int tileColumnIndex = 0, tileRowIndex = 0;

            // With four visible tiles, they wrap after two columns, into cells (0,0), (0,1), (1,0)
            // and (1,1).
            if (activatedControls.Count > 3)
            {
                twoRowsLayout = true;
                this.RowDefinitions.Add(new RowDefinition() { Height = 172 });
            }

            activatedControls.ForEach(tile =>
            {
                if (twoRowsLayout && tileColumnIndex == 2)
                {
                    tileColumnIndex = 0;
                    ++tileRowIndex;
                }

                // Columns are added only when first reached, so the second row reuses the first
                // row's columns.
                if( tileColumnIndex == this.ColumnDefinitions.Count)
                {
                    this.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });
                }


                Grid.SetRow(tile, tileRowIndex);
                Grid.SetColumn(tile, tileColumnIndex++);

            });
        }
    }
}
