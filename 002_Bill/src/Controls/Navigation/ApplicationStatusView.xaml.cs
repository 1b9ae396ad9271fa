/*
 * Shows a short-lived status banner for the page or tab that hosts it. Each instance finds its
 * enclosing TabContentView or PageExtended. It then registers in a shared static ordered
 * dictionary keyed by that container and subscribes to DisplayStatusMessage and DisplayMsg on the
 * default messenger. It unregisters when that container disappears. Every subscribed instance
 * receives each message, but only the view at the end of the dictionary, the most recently
 * registered container, shows it.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Core.Messages.Msg;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Controls.Navigation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplicationStatusView : Grid
    {
        /// <summary>
        /// Keys are containers and values are views, and insertion order decides which view is
        /// active. Example: page A then page B register, so B's view shows messages; when B
        /// disappears and is removed, A's view is last again. A key already present keeps its old
        /// position.
        /// </summary>
        private static readonly OrderedDictionary ApplicationStatusViewDictionnary = new OrderedDictionary();
        /// <summary>
        /// The banner stays fully visible this long between a 125 ms fade-in and a 125 ms fade-out,
        /// about 3.25 s in all.
        /// </summary>
        private const int MessageDisplayDelaySeconds = 3;
        private string _message;

        private VisualElement _containingPage;

        public string Message
        {
            get => _message;
            set
            {
                if (_message != value)
                {
                    _message = value;
                    OnPropertyChanged();
                }
            }
        }

        public ApplicationStatusView() =>
            InitializeComponent();

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // This runs on every property change, so the lookup is retried until a container is
            // found. Once one is found, returning here keeps the Appearing and Disappearing
            // handlers from being attached twice.
            if (!(_containingPage is null))
                return;

            // A TabContentView is checked before the page, so a view inside a tab is tracked per
            // tab.
            var tabContent = this.GetContainingView<TabContentView>();
            if (!(tabContent is null))
            {
                tabContent.Appearing += OnPageAppearing;
                tabContent.Disappearing += OnPageDisAppearing;
                _containingPage = tabContent;
                RegisterInstance();
                return;
            }

            var page = this.GetContainingView<PageExtended>();
            if (page is null)
                return;

            page.Appearing += OnPageAppearing;
            page.Disappearing += OnPageDisAppearing;
            _containingPage = page;
            RegisterInstance();
        }

        private void OnPageAppearing(object sender, EventArgs e)
        {
            RegisterInstance();
        }

        /// <summary>
        /// Both handlers stay attached, so the view registers again each time its page comes back
        /// and unregisters each time it goes.
        /// </summary>
        private void OnPageDisAppearing(object sender, EventArgs e)
        {
            if (sender is TabContentView tabContent)
            {
                UnregisterInstance();
                return;
            }

            if (sender is PageExtended page)
            {
                UnregisterInstance();
            }
        }

        private void RegisterInstance()
        {
            // Because the key is the container, a second view in the same container is neither
            // added nor subscribed.
            if (ApplicationStatusViewDictionnary.Contains(_containingPage))
                return;

            ApplicationStatusViewDictionnary.Add(_containingPage, this);
            Messenger.Default.Register<DisplayStatusMessage>(this, DisplayMessage);
            Messenger.Default.Register<DisplayMsg>(this, DisplayMessage);
        }

        private void UnregisterInstance()
        {
            if (!ApplicationStatusViewDictionnary.Contains(_containingPage))
                return;

            ApplicationStatusViewDictionnary.Remove(_containingPage);
            Messenger.Default.Unregister<DisplayStatusMessage>(this);
            Messenger.Default.Unregister<DisplayMsg>(this);
        }

        /// <summary>
        /// A DisplayMsg is shown as an alert when IsPopup, else as this banner (its title, if any,
        /// above its message). As with the banners, only the most recently registered view shows it.
        /// </summary>
        private void DisplayMessage(DisplayMsg displayMsg)
        {
            if (!displayMsg.IsPopup)
            {
                // Example: Title "Error" and Message "Failed" become "Error\nFailed" with Warning
                // severity. A null or empty title leaves the message alone.
                DisplayMessage(new DisplayStatusMessage(string.IsNullOrEmpty(displayMsg.Title) ? displayMsg.Message : displayMsg.Title + "\n" + displayMsg.Message, DisplayStatusMessage.Severity.Warning));
                return;
            }

            // Every registered view receives the message, so the active-view check keeps it to one
            // alert.
            if (ApplicationStatusViewDictionnary.Count > 0 && ApplicationStatusViewDictionnary[ApplicationStatusViewDictionnary.Count - 1] == (object)this)
                MessageHelper.DisplayInformation(displayMsg.Title, displayMsg.Message);
        }

        private void DisplayMessage(DisplayStatusMessage statusMessage)
        {
            // The cast to object makes this a reference comparison against the stored value, which
            // the OrderedDictionary indexer returns as object.
            if (ApplicationStatusViewDictionnary.Count == 0 || ApplicationStatusViewDictionnary[ApplicationStatusViewDictionnary.Count - 1] != (object)this)
                return;

            ThreadHelper.InvokeOnUIThread(async () =>
            {
                Message = statusMessage.Message;

                // Warning and Error use fixed hex colours, Success reads SuccessColor from the
                // application resources, and any other level leaves the banner transparent.
                switch (statusMessage.Level)
                {
                    case DisplayStatusMessage.Severity.Warning:
                        BackgroundColor = Color.FromHex("#999990");
                        break;
                    case DisplayStatusMessage.Severity.Error:
                        BackgroundColor = Color.FromHex("#FF3535");
                        break;
                    case DisplayStatusMessage.Severity.Success:
                        BackgroundColor = (Color)Application.Current.Resources["SuccessColor"];
                        break;
                    default:
                        BackgroundColor = Color.Transparent;
                        break;
                }

                await this.FadeTo(1, 125, Easing.CubicIn);
                await Task.Delay(TimeSpan.FromSeconds(MessageDisplayDelaySeconds));

                await this.FadeTo(0, 125, Easing.CubicIn);
                return;
            });
        }
    }
}
