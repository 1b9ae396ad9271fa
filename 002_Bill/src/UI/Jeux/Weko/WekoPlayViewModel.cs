/*
 * Runs a number-picking screen for one draw. The view adds or removes numbers in SelectedNumbers,
 * and each change refreshes the "numbers missing" text and rechecks whether ValidateCommand may
 * run. The command may run only when exactly MaxSelection numbers are picked. Validation checks
 * connectivity, posts the picks to the server and reports any failure through Messenger. On
 * success it shows a confirmation whose callback closes the page and registers notifications.
 */
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.Models.Jeux;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.UI.Common;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.UI.Jeux.Weko
{
    public class WekoPlayViewModel : PageViewModelBase
    {
        #region Variables membres

        /// <summary>
        /// Filled by the view; its count compared with _maxSelection decides whether validation is
        /// allowed.
        /// </summary>
        private ObservableCollection<int> _selectedNumbers;

        private string _textTirage;

        /// <summary>
        /// Set once in the constructor and reused in both the header text and the confirmation
        /// message.
        /// </summary>
        private readonly DateTime _dateTirage;

        private string _textNumberMissing;

        private int _maxSelection;

        private int _gridSize;

        #endregion

        #region Commandes

        public CommandAsync ValidateCommand { get; set; }

        #endregion

        #region Propriétés

        public string TextTirage
        {
            get => _textTirage;

            set => SetDataBoundProperty(ref _textTirage, value);
        }

        public string TextNumberMissing
        {
            get => _textNumberMissing;

            set => SetDataBoundProperty(ref _textNumberMissing, value);
        }

        public int GridSize
        {
            get => _gridSize;

            set => SetDataBoundProperty(ref _gridSize, value);
        }

        public int MaxSelection
        {
            get => _maxSelection;

            set => SetDataBoundProperty(ref _maxSelection, value);
        }

        public ObservableCollection<int> SelectedNumbers
        {
            get => _selectedNumbers;

            set => SetDataBoundProperty(ref _selectedNumbers, value);
        }

        #endregion

        #region Constructeur

        /// <summary>
        /// gridSize is only stored for binding; no logic here reads it.
        /// </summary>
        public WekoPlayViewModel(int gridSize, int maxSelection, DateTime dateTirage) : base(StatisticsInfo.Modules.Weko, BatchProxyService.TrackView.None)
        {
            GridSize = gridSize;
            MaxSelection = maxSelection;
            SelectedNumbers = new ObservableCollection<int>();

            _dateTirage = dateTirage;
            TextTirage = string.Format(TextResources.Jeux_JouerWeko_DateTirage, _dateTirage.ToFormattedDateTime());

            // CanValidate is rechecked only when ChangeCanExecute is called, which happens in the
            // collection handler.
            ValidateCommand = new CommandAsync(ValidateAsync, CanValidate);
            // Called here so the text is correct before any change event: with an empty collection
            // and maxSelection 5, it shows the plural message with 5.
            UpdateTextNumberMissing();
        }

        #endregion

        #region Méthodes virtuelles

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribing here and unsubscribing in OnDisappearing stops repeated appearances from
            // stacking handlers, and stops updates while the page is hidden.
            SelectedNumbers.CollectionChanged += SelectedNumbers_CollectionChanged;
        }

        public override void OnDisappearing(bool mustPersist = false)
        {
            base.OnDisappearing(mustPersist);
            SelectedNumbers.CollectionChanged -= SelectedNumbers_CollectionChanged;
        }

        #endregion

        #region Méthodes privées

        private bool CanValidate()
        {
            // Uses equality, so with MaxSelection 6 both 5 and 7 picks keep the command disabled.
            return MaxSelection == SelectedNumbers.Count;
        }

        private async Task ValidateAsync()
        {
            // Returns before IsLoading is set, so there is no loading state to undo.
            if (!IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayMsg(true) { Message = TextResources.Jeux_JouerWeko_ValidationPasInternet });
                return;
            }

            IsLoaded = false;
            IsLoading = true;

            // Numbers are sent as strings, in the order they sit in the collection.
            var payload = new WekoPayload { Numbers = SelectedNumbers.Select(n => n.ToString()).ToArray() };
            var response = await DependencyService.Get<HttpService>().Post<GenericResponse<string>>(ServiceDescriptor.SET_WEKOGRID, payload);
            // A null response shows a generic server error, while an unsuccessful response shows
            // the server's own ErrorMsg. Both reset IsLoading on the UI thread.
            if (response == null)
            {
                Messenger.Default.Send(new DisplayMsg(false) { Message = TextResources.Jeux_JouerWeko_ErreurServeur });
                ThreadHelper.InvokeOnUIThread(() => IsLoading = false);
                return;
            }

            if (!response.IsSuccessfull())
            {
                Messenger.Default.Send(new DisplayMsg(false) { Title = TextResources.Commun_PopUp_Desole, Message = response.ErrorMsg });
                ThreadHelper.InvokeOnUIThread(() => IsLoading = false);
                return;
            }

            // Leaving the page and registering Weko notifications happen only in the callback,
            // after the confirmation is shown.
            MessageHelper.DisplayInformation(TextResources.Jeux_JouerWeko_ConfirmationTitre, string.Format(TextResources.Jeux_JouerWeko_ConfirmationDescription, _dateTirage.ToFormattedDateTime()), () =>
            {
                NavigationService.PopViewFromTabControl();
                DependencyService.Get<NotificationService>().RegisterNotificationUI(NotificationRegisterOrigin.Weko, false);
            });
        }

        private void SelectedNumbers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateTextNumberMissing();
            ValidateCommand.ChangeCanExecute();
        }

        private void UpdateTextNumberMissing()
        {
            // This is negative if more than MaxSelection are picked; for example, 7 picks of 6
            // gives -1, which falls through to the plural message.
            var missing = MaxSelection - SelectedNumbers.Count;
            if (missing == 0)
            {
                TextNumberMissing = TextResources.Jeux_JouerWeko_NombreOK;
                return;
            }

            if (missing == 1)
            {
                TextNumberMissing = string.Format(TextResources.Jeux_JouerWeko_ManqueSingulier, missing);
                return;
            }

            TextNumberMissing = string.Format(TextResources.Jeux_JouerWeko_ManquePluriel, missing);
        }

        #endregion
    }
}
