/*
 * Carries the activable avantage item shown in the onboarding tutorial; the constructor only
 * stores the item, and the tutorial binds to it through the public property.
 */
using Bill.Business.Services.Http;
using Bill.Business.Utils;
using Bill.Services;
using Bill.ViewModels.Avantages.Activation.Item;
using Xamarin.Forms;

namespace Bill.ViewModels.Avantages.Activation
{
    public class OnboardingTutorialViewModel : ViewModelBase
    {

        public AvantageActivableItemViewModel AvantageActivableItemViewModel { get; set; }


        public OnboardingTutorialViewModel(AvantageActivableItemViewModel avantageActivableItemViewModel)
        {
            AvantageActivableItemViewModel = avantageActivableItemViewModel;
        }
    }
}
