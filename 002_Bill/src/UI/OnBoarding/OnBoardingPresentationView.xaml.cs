/*
 * Code-behind for an onboarding page that builds its XAML layout and exposes the carousel's item
 * source to callers.
 */
using Bill.Controls.Containers;
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;

namespace Bill.UI.OnBoarding
{
    public partial class OnBoardingPresentationView : PageExtended
	{
        public OnBoardingPresentationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Yields null instead of throwing when Carousel is not set.
        /// </summary>
        public IEnumerable CarouselItems => Carousel?.ItemsSource;
    }
}
