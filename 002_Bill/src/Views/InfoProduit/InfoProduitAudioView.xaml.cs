/*
 * Sizes a list of audio disks to fit its content and selects the first track. When the list's
 * items source changes, the handler sets its height request from the track count and the resource
 * heights. When the list's height changes, it selects the first track of the first disk if nothing
 * is selected yet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Bill.Views.InfoProduit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoProduitAudioView : StackLayout
    {
        public InfoProduitAudioView()
        {
            InitializeComponent();
        }

        private void CollectionPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            var listView = (CollectionView)sender;
            if (args.PropertyName == ItemsView.ItemsSourceProperty.PropertyName)
            {
                var diskItems = listView.ItemsSource as IEnumerable<ViewModels.InfoProduit.DiskAudio>;
                var diskItemHeight = (double)Resources["DiskItemHeight"];
                // The height is the track count across all disks times the row height. For
                // example, 3 plus 2 tracks at 40 gives 200, and a null source gives 0.
                double newHeight = diskItems?.SelectMany(disk => disk.ToList()).Count() * diskItemHeight ?? 0;
                // Group header heights are added only when there is more than one disk.
                if ((diskItems?.Count() ?? 0) > 1)
                {
                    var groupSectionHeight = (double)Resources["GroupSectionHeight"];
                    newHeight += ((diskItems?.Count() ?? 0) * groupSectionHeight);
                }
                listView.HeightRequest = newHeight;
            }
            else if (args.PropertyName == VisualElement.HeightProperty.PropertyName)
            {
                // This check keeps a later height change from replacing an existing selection.
                if (listView.SelectedItem == null)
                {
                    var diskItems = listView.ItemsSource as IEnumerable<ViewModels.InfoProduit.DiskAudio>;
                    ThreadHelper.InvokeOnUIThread(() =>
                    {
                        listView.SelectedItem = diskItems?.FirstOrDefault()?.FirstOrDefault();
                    }, false);
                }
            }
        }

        internal void Dispose()
        {
            // The sound control is released here, so the view should not be used after this call.
            MediaSoundControl.Dispose();
        }
    }
}
