using System.Linq;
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
        public static readonly BindableProperty SubTitleCustomViewProperty = BindableProperty.Create(nameof(SubTitleCustomView), typeof(View), typeof(ContentPageBase), propertyChanged: OnSubTitleCustomViewChanged);

        public View SubTitleCustomView
        {
            get => (View)GetValue(SubTitleCustomViewProperty);
            set => SetValue(SubTitleCustomViewProperty, value);
        }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            AddSubTitleCustomView();
        }

        private static void OnSubTitleCustomViewChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ContentPageBase)bindable).AddSubTitleCustomView();
        }

        /// <summary>
        /// The view goes under the title label of the navbar's template (or of the tab's navbar that
        /// shows the page), bound to the page's view model (the template itself binds to the navbar).
        /// </summary>
        internal void AddSubTitleCustomView(CustomNavView navView = null)
        {
            var titles = (navView ?? GetTemplateChild(NavBarTemplateChildName) as CustomNavView)?.Children.FirstOrDefault()?.FindByName<Label>("LabelSubTitle")?.Parent as StackLayout;
            if (titles == null || SubTitleCustomView == null || titles.Children.Contains(SubTitleCustomView))
                return;
            SubTitleCustomView.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: this));
            titles.Children.Add(SubTitleCustomView);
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
