/*
 * Builds and refreshes the home page as a grid of blocks, one per row. While the page is visible,
 * three kinds of message each trigger a rebuild on the UI thread, and hiding the page drops those
 * registrations. A rebuild reads the view model's block dictionary and orders it. It keeps
 * existing children whose type matches a block, creates missing ones through HomeBlockFactory,
 * assigns rows and heights, removes stale children, adds the new ones, then commits the batch and
 * asks the view model to show its navigation tutorial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalaSoft.MvvmLight.Messaging;
using Bill.Business.Core;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Utils.Helpers;
using Bill.Controls.RoundedBoxView;
using Bill.ViewModels.Home;
using System.Windows.Input;
using Bill.Controls.ImageExpand;
using Bill.Models.UI.Navigation;
using Bill.Business.Core.Services;
using Bill.Managers.Managers;
using Bill.Business.Core.Models.Notification;
using Bill.Views.Static;
using Bill.ToolBox.Windows;
using Bill.Business.Utils;
using Bill.Controls.Navigation;
using Bill.Views.Home.QuickAccess;

namespace Bill.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeView : ContentPageBase
    {
        public const double TopBannersImageRatio = 320f / 1500f;
        public const double MiddleBannersImageRatio = 500f / 1500f;
        public const double BottomBannersImageRatio = 650f / 1500f;

        public static double MonCompteFidBlockSize = 205;
        public static double MonCompteNoFidBlockSize = 120;
        public static double NormalBlockSize = 80;
        public static double MaSelectionBlockSize = 90;
        public static double QELMC_BlockSize = 90;
        public static double HeaderBlockSize = 110;
        public static double SearchPriceProductBlockSize = 146;
        public static double QuickAccessBlockSize = 364;
        public static double ProspectusBlockSize = 260;
        public const double NewActuBlockSize = 300;
        public const double SmallBlockSize = 120;
        public const double ApplicationsPartenaireBlockSize = 300;

        /// <summary>
        /// Yields null whenever BindingContext is not a HomeViewModel, which is why every use goes
        /// through a null check.
        /// </summary>
        private HomeViewModel _viewModel => BindingContext as HomeViewModel;

        public HomeView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // All three messages lead to the same full rebuild, marshalled onto the UI thread
            // because messages may arrive from other threads.
            Messenger.Default.Register<DisplayDataOnHome>(this, (obj) =>
            {
                ThreadHelper.InvokeOnUIThread(CreateOrUpdateBlocks, false);
            });
            Messenger.Default.Register<CurrentAccountUpdatedMsg>(this, (obj) =>
            {
                ThreadHelper.InvokeOnUIThread(CreateOrUpdateBlocks, false);
            });
            Messenger.Default.Register<FidelityCardDeletedMsg>(this, (obj) =>
            {
                ThreadHelper.InvokeOnUIThread(CreateOrUpdateBlocks, false);
            });
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Removes all three registrations at once, so a hidden page never rebuilds;
            // OnAppearing registers them again.
            Messenger.Default.Unregister(this);
            base.OnDisappearing();
        }

        /// <summary>
        /// Créé ou update un block 
        /// Ordonne les blocks par ordre croissant
        /// </summary>
        private void CreateOrUpdateBlocks()
        {
            try
            {
                // Returning here still runs the finally block below.
                if (HomeLayout == null || _viewModel?.HomeInformation == null
                    || !_viewModel.BlocksDictionary.Any())
                    return;

                // Orders block keys by their dictionary value, ascending; for example {"A": 2,
                // "B": 1} gives ["B", "A"], so B lands in row 0.
                List<String> sortedKeys = _viewModel.BlocksDictionary
                    .OrderBy(kv => kv.Value)
                    .Select(kV => kV.Key)
                    .ToList();

                int rowNb = 0;

                HomeLayout.BatchBegin();

                // Snapshot of the current children; whatever is still in it after the loop matched
                // no block and is removed as stale.
                var searchingKeys = HomeLayout.Children.ToList();
                var newKeys = new List<View>();

                foreach (var key in sortedKeys)
                {
                    Type viewType = HomeBlockFactory.GetAppropriateBlockType(key, _viewModel);

                    // Existing blocks are recognised by exact runtime type, and the first child of
                    // that type is the one reused.
                    var child = HomeLayout.Children.FirstOrDefault(childControl => childControl.GetType() == viewType);

                    if (child == null)
                    {
                        child = HomeBlockFactory.CreateBlock(key, _viewModel);
                        // The factory can return null, and such a key then takes no row.
                        if (child != null)
                        {
                            newKeys.Add(child);
                        }
                    }
                    else
                    {
                        searchingKeys.Remove(child);
                        if (child is QuickAccessView)
                        {
                            ((QuickAccessView)child).UpdateLayout();
                        }
                    }

                    if (child != null)
                    {
                        // -1 is the unset default for HeightRequest in Xamarin.Forms; an explicit
                        // request such as 300 fixes the row at 300, otherwise the row sizes to its
                        // content.
                        if (child.HeightRequest != -1d)
                        {
                            // Indexes existing RowDefinitions, so the grid must already declare at
                            // least as many rows as there are blocks; otherwise the exception
                            // below ends the rebuild.
                            HomeLayout.RowDefinitions[rowNb].Height = child.HeightRequest + 0;
                        }
                        else
                        {
                            HomeLayout.RowDefinitions[rowNb].Height = GridLength.Auto;
                        }

                        // The row is set before new children join the grid, which works because
                        // Grid.Row is an attached property stored on the child.
                        Grid.SetRow(child, rowNb++);
                    }
                }

                foreach (var searchingItem in searchingKeys)
                {
                    HomeLayout.Children.Remove(searchingItem);
                }
                foreach (View newChildControl in newKeys)
                {
                    newChildControl.Margin = new Thickness(newChildControl.Margin.Left, newChildControl.Margin.Top, newChildControl.Margin.Right, newChildControl.Margin.Bottom + 0);
                    HomeLayout.Children.Add(newChildControl);
                }

                // Rows beyond the last placed block are reset to Auto, so with no content they
                // take no space.
                while (rowNb < HomeLayout.RowDefinitions.Count)
                {
                    HomeLayout.RowDefinitions[rowNb].Height = GridLength.Auto;
                    rowNb++;
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the layout keeps whatever changes were made
                // before the failure.
                Logger.WriteLog("Crash Generation UI Home :" + ex.Message);
            }
            finally
            {
                // Runs after every rebuild attempt, including early returns and failures,
                // committing the batch and then showing the tutorial on the UI thread.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    HomeLayout?.BatchCommit();

                    _viewModel?.DisplayNavigationTutorial();
                }, false);
            }
        }
    }
}
