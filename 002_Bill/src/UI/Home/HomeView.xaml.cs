/*
 * Builds and refreshes the home screen's grid of blocks. On appearing, the view subscribes to
 * three messages, and each one rebuilds the blocks on the UI thread. On disappearing, it drops
 * every registration it holds. A rebuild orders the block settings by their dictionary value and
 * reuses a child of the matching type or creates one through HomeBlockFactory. It then assigns
 * rows in that order, removes leftover children and adds new ones, all inside one layout batch.
 */
using Bill.Controls;
using Bill.Controls.Navigation;
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Utils;
using Bill.Utils.Helpers;
using Bill.Business.Core;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Utils.Helpers;
using Bill.ViewModels.Home;
using Bill.Views.Home;
using Bill.Views.Home.QuickAccess;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeView : TabContentView
    {
        public const float BannersImageRatio = 0.43333334f;
        public const float BannersGamesImageRatio = 0.21333334f;

        public static double MonCompteFidBlockSize = 205;
        public static double MonCompteNoFidBlockSize = 220;
        public static double NormalBlockSize = 100;
        public static double MaSelectionBlockSize = 90;
        public static double QELMC_BlockSize = 90;
        public static double ProspectusBlockSize = 390;
        public static double JeuxBlockSize = 340;
        public const double MarketBlockSize = 300;
        public const double NewActuBlockSize = 410;
        public const double ScanAchatBlockSize = 240;
        public const double FileAttenteBlockSize = 240;
        public const double SmallBlockSize = 120;

        /// <summary>
        /// Null when the BindingContext is not a HomeViewModel, which makes CreateOrUpdateBlocks
        /// return early.
        /// </summary>
        private HomeViewModel CurrentVM => BindingContext as HomeViewModel;

        public HomeView()
        {
            InitializeComponent();
        }

        public override void OnAppearing()
        {
            Messenger.Default.Register<DisplayDataOnHome>(this, obj => ThreadHelper.InvokeOnUIThread(CreateOrUpdateBlocks));
            Messenger.Default.Register<CurrentAccountUpdatedMsg>(this, obj => ThreadHelper.InvokeOnUIThread(CreateOrUpdateBlocks));
            Messenger.Default.Register<FidelityCardDeletedMsg>(this, obj => ThreadHelper.InvokeOnUIThread(CreateOrUpdateBlocks));

            base.OnAppearing();
        }

        public override void OnDisappearing(bool mustPersist = false)
        {
            // Removes all three registrations made in OnAppearing, so messages sent while the view
            // is hidden trigger no rebuild.
            Messenger.Default.Unregister(this);

            base.OnDisappearing(mustPersist);
        }

        private void CreateOrUpdateBlocks()
        {
            try
            {
                // Returns without touching the children when the layout, the home data or the
                // block settings are missing.
                if (HomeLayout == null || CurrentVM?.HomeInformation == null || !CurrentVM.BlocksDictionary.Any())
                    return;
                // Settings are sorted by their value, so {A:2, B:0, C:1} places B first, then C,
                // then A.
                var orderedBlocksSetting = CurrentVM.BlocksDictionary.OrderBy(kv => kv.Value).Select(kV => kV.Key).ToList();
                var index = 0;
                HomeLayout.BatchBegin();
                // On garde les blocs qui ne sont pas sur la page
                var unusedViews = HomeLayout.Children.Where(child => child != LabelTermsAndCoditions && child != LabelVersion).ToList();
                var addedViews = new List<View>();
                foreach (var blockSetting in orderedBlocksSetting)
                {
                    var viewType = HomeBlockFactory.GetAppropriateBlockType(blockSetting, CurrentVM);
                    // Reuse is by exact runtime type among the current children, so an existing
                    // block keeps its view across refreshes.
                    var view = HomeLayout.Children.FirstOrDefault(childControl => childControl.GetType() == viewType);
                    if (view == null)
                    {
                        view = HomeBlockFactory.CreateBlock(blockSetting, CurrentVM);
                        if (view != null)
                            addedViews.Add(view);
                    }
                    else
                    {
                        // Taking the view out of unusedViews keeps it from being removed below.
                        unusedViews.Remove(view);
                        (view as QuickAccessView)?.UpdateLayout();
                    }
                    if (view != null)
                    {
                        // RowDefinitions needs a row for each placed block; a HeightRequest of 100
                        // gives a row of 110, leaving room for the extra bottom margin.
                        HomeLayout.RowDefinitions[index].Height = view.HeightRequest + 10;
                        Grid.SetRow(view, index++);
                    }
                }
                // On clean ce qui n'est plus utilisé
                foreach (var unused in unusedViews)
                    HomeLayout.Children.Remove(unused);
                // On ajoute les nouveaux blocs
                foreach (var newView in addedViews)
                {
                    // Only newly created views get the extra 10 of bottom margin, so reused views
                    // are not padded again on each refresh.
                    newView.Margin = new Thickness(newView.Margin.Left, newView.Margin.Top, newView.Margin.Right, newView.Margin.Bottom + 10);
                    HomeLayout.Children.Add(newView);
                }

                // Rows past the last placed block fall back to Auto; with 3 blocks and 8 rows,
                // rows 3 to 7 become Auto.
                while (index < HomeLayout.RowDefinitions.Count)
                {
                    HomeLayout.RowDefinitions[index].Height = GridLength.Auto;
                    ++index;
                }

                // The footer labels are shown only after the loop completes without an exception.
                LabelTermsAndCoditions.IsVisible = true;
                LabelVersion.IsVisible = true;
            }
            catch (Exception ex)
            {
                Logger.WriteLog("Crash Generation UI Home :" + ex.Message);
            }
            finally
            {
                // Runs on every exit path, including the early return and a caught exception.
                HomeLayout?.BatchCommit();
            }
        }
    }
}
