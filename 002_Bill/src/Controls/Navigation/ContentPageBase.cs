using Bill.Services;
using Xamarin.Forms;

namespace Bill.Controls.Navigation
{
    /// <summary>
    /// Page pushed on the app's page stack (NavigationService.Push), with the navbar of
    /// PageExtended. The hardware back goes to OnNavigationBackHardwareButtonPressed, which pops
    /// the page unless a subclass does otherwise.
    /// </summary>
    public class ContentPageBase : PageExtended
    {
        /// <summary>
        /// A view shown under the title in place of the text SubTitle (e.g. the store's opening
        /// state).
        /// </summary>
        public static readonly BindableProperty SubTitleCustomViewProperty = BindableProperty.Create(nameof(SubTitleCustomView), typeof(View), typeof(ContentPageBase));

        public View SubTitleCustomView
        {
            get => (View)GetValue(SubTitleCustomViewProperty);
            set => SetValue(SubTitleCustomViewProperty, value);
        }

        protected override bool OnBackButtonPressed()
        {
            if (base.OnBackButtonPressed())
            {
                return true;
            }

            OnNavigationBackHardwareButtonPressed();
            return true;
        }

        protected virtual void OnNavigationBackHardwareButtonPressed()
        {
            DependencyService.Get<NavigationService>()?.Pop();
        }
    }
}
