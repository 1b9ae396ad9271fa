/*
 * Onboarding panel, a Grid, that shows or hides its start button and plays its Lottie animation on
 * request or whenever its visibility changes.
 */
using System.ComponentModel;
using Bill.Utils.Helpers;
using Lottie.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Coupons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CouponsOnBoarding : Grid
    {
        public CouponsOnBoarding()
        {
            InitializeComponent();
        }

        public void SetDisplayStartButton(bool value)
        {
            StartButton.IsVisible = value;
        }

        public void AnimateTutoForCaroussel()
        {
            Animation.Play();
        }

        /// <summary>
        /// Plays on any IsVisible change, including the panel being hidden.
        /// </summary>
        public void Handle_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == IsVisibleProperty.PropertyName)
            {
                Animation.Play();
            }
        }
    }
}
