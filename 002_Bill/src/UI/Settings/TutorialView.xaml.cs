/*
 * Builds the tutorial screen as one carousel assembled from other onboarding views: the
 * presentation slides, then the scratch-card slides when that service is activated, then the
 * coupons onboarding page as a single item. A parallel index-to-title map is filled at the same
 * time, so each position has a "Tutoriels" title that the position handler applies while swiping.
 * Reaching the coupons page starts its tutorial animation.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Bill.Utils.Helpers;
using Bill.Models.Referentials;
using Bill.Data;
using Bill.UI.Jeux.Grattage;
using Lottie.Forms;
using Bill.Controls.Containers;
using Bill.Controls.Navigation;
using Bill.Controls.QuickTabControl;
using Bill.Utils.Converter;
using Bill.UI.Recherche;
using Bill.UI.Itm.Catalogue.Detail;
using Bill.UI.OnBoarding;
using Bill.Core;
using Bill.Models.Services;
using Bill.UI.Coupons;

namespace Bill.UI.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TutorialView : TabContentView
    {
        #region fields

        /// <summary>
        /// Keys are the carousel index at insertion time, so they run 0 to n-1 in step with
        /// _carouselItems.
        /// </summary>
        Dictionary<int, String> _titleByView;
        const string CST_TITRE = "Tutoriels";

        #endregion
        #region Bindable properties

        private ObservableCollection<View> _carouselItems;

        #endregion

        #region Constructor(s)

        public TutorialView()
        {
            InitializeComponent();
            // Both collections must be created before the Get methods, which read
            // _carouselItems.Count for each key.
            _carouselItems = new ObservableCollection<View>();
            _titleByView = new Dictionary<int, String>();

            //Présentation bills
            OnBoardingPresentationView onboardingPresentationView = new OnBoardingPresentationView();
            GetInfosFromCarouselView(onboardingPresentationView.CarouselItems, onboardingPresentationView.Title);

            //Jeux grattable actif 
            if (ServiceDescriptor.GET_SCRATCHINGCARD.IsActivated())
            {
                //Grattage
                GrattageOnBoardingView grattageOnboardingView = new GrattageOnBoardingView();
                GetInfosFromCarouselView(grattageOnboardingView.CarouselItems, TextResources.Jeux_ListeGrattage_TitreVue);
            }

            // Mes bons 
            CouponsOnBoarding viewPageMesbons = new CouponsOnBoarding();
            viewPageMesbons.SetDisplayStartButton(false);
            GetInfosFromView(viewPageMesbons, TextResources.Tuto_MesBons_TitreVue);

            //define source carou
            TutoCarousel.ItemsSource = _carouselItems;
            // The coupons page is added unconditionally, so the list is not empty here; position 0
            // gets its title immediately because no position-changed event has fired yet.
            if (_carouselItems.Count > 0)
            {
                TutoCarousel.Position = 0;
                Title = _titleByView[0];
            }
        }

        private void GetInfosFromView(View view, String title)
        {
            // The key is the count before the add, which equals the new item's index. A title
            // "Jeux" gives "Tutoriels - Jeux", and an empty or null title gives just "Tutoriels".
            _titleByView.Add(_carouselItems.Count, string.IsNullOrEmpty(title) ? CST_TITRE : $"{CST_TITRE} - {title}");
            _carouselItems.Add(view);
        }

        /// <summary>
        /// Adds every slide of an onboarding carousel with the same title; each item must be a View
        /// or the cast throws.
        /// </summary>
        private void GetInfosFromCarouselView(System.Collections.IEnumerable itemsCarousel, String title)
        {
            foreach (var item in itemsCarousel)
            {
                _titleByView.Add(_carouselItems.Count, string.IsNullOrEmpty(title) ? CST_TITRE : $"{CST_TITRE} - {title}");
                _carouselItems.Add((View)item);
            }
        }

        private void TutoCarouselPositionChanged(object sender, PositionChangedEventArgs carouselEvent)
        {
            //test si count de titreby view est sup à l'index courant trigger sinon erreur depuis scroll par code 
            if (_titleByView.ContainsKey(carouselEvent.CurrentPosition))
                Title = _titleByView[carouselEvent.CurrentPosition];
            // This indexer is guarded like the title lookup above it, so a position outside
            // the items is ignored.
            if (carouselEvent.CurrentPosition >= 0 && carouselEvent.CurrentPosition < _carouselItems.Count
                && _carouselItems[carouselEvent.CurrentPosition].GetType() == typeof(CouponsOnBoarding))
                ((CouponsOnBoarding)_carouselItems[carouselEvent.CurrentPosition]).AnimateTutoForCaroussel();

        }
        #endregion
    }
}
