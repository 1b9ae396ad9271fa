/*
 * Rotates home news items in a carousel every five seconds, wrapping to the first. A flag marks
 * timer-made changes; any other change switches the view model's auto swiping off, which stops the
 * timer.
 */
using Bill.Models.Home;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Home
{
    [XamlFilePath("UI/Home/HomeNews/Home_News.xaml")]
    public partial class Home_News : Grid
    {
        /// <summary>
        /// Starts true so the first change event leaves auto swiping on.
        /// </summary>
        private bool _isFromTimer = true;

        public Home_News() : base()
        {
            this.HeightRequest = 410;
            InitializeComponent();
            CarouselView.CurrentItemChanged += CarouselViewPositionSelected;
            Device.StartTimer(TimeSpan.FromSeconds(5), CallBackSwitchPosition);
        }

        private void CarouselViewPositionSelected(object sender, CurrentItemChangedEventArgs e)
        {
            HomeViewModel vm = (HomeViewModel)BindingContext;

            if (!_isFromTimer)
            {
                if (CarouselView.ItemsSource?.Count > 0 && !vm.IgnoreItemSource)
                {
                    vm.AutoSwipping = false;
                }
            }

            // Cleared on every change, so only one event per timer step is ignored.
            _isFromTimer = false;
        }

        private bool CallBackSwitchPosition()
        {
            var viewModel = (HomeViewModel)BindingContext;

            if (viewModel == null)
            {
                return true;
            }

            if (viewModel.AutoSwipping && CarouselView.ItemsSource != null)
            {
                _isFromTimer = true;

                int nextPosition = this.CarouselView.Position;

                // With three items at position 2, 3 is not below 3, so it wraps to 0.
                if ((nextPosition + 1) < CarouselView.ItemsSource.Count)
                {
                    nextPosition++;
                }
                else
                {
                    nextPosition = 0;
                }

                this.CarouselView.Position = nextPosition;

                return true;
            }

            // False stops the timer for good; true with no item source keeps it polling.
            return viewModel.AutoSwipping;
        }
    }
}
