// Stand-in for Rg.Plugins.Popup.Pages.PopupPage: a page shown over the current page by PopupNavigation.
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty HasSystemPaddingProperty = BindableProperty.Create(nameof(HasSystemPadding), typeof(bool), typeof(PopupPage), true);
        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty = BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

        public bool HasSystemPadding
        {
            get => (bool)GetValue(HasSystemPaddingProperty);
            set => SetValue(HasSystemPaddingProperty, value);
        }

        /// <summary>Whether a tap on the background closes the popup.</summary>
        public bool CloseWhenBackgroundIsClicked
        {
            get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
            set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
        }

        /// <summary>
        /// A tap on the background (the platform, or a text host, calls this): the popup is closed when
        /// OnBackgroundClicked returns true.
        /// </summary>
        public void SendBackgroundClick()
        {
            if (OnBackgroundClicked())
                PopupNavigation.Instance.RemovePageAsync(this);
        }

        /// <summary>Returns true to close the popup; by default as CloseWhenBackgroundIsClicked says.</summary>
        protected virtual bool OnBackgroundClicked()
        {
            return CloseWhenBackgroundIsClicked;
        }

        /// <summary>
        /// The back key is not handled by the popup itself: the platform then closes it.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}
