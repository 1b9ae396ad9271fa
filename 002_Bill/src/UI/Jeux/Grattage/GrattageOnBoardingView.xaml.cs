/*
 * A Grid whose content comes from compiled XAML, exposing the items shown by its Carousel.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reactive.Linq;
using Bill.ViewModels.Jeux.Grattage;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Grattage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GrattageOnBoardingView : Grid
    {

        public GrattageOnBoardingView()
        {
            // Builds the XAML-declared children, which sets Carousel.
            InitializeComponent();
        }

        /// <summary>
        /// Yields null instead of throwing when Carousel is null.
        /// </summary>
        public IEnumerable CarouselItems => Carousel?.ItemsSource;
    }
}
