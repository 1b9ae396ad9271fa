/*
 * Lets the user pick Weko numbers for the next draw and submit the grid once exactly MaxSelection
 * numbers are chosen. SelectedNumbers is the shared state: while the page is visible, each change
 * refreshes the remaining-count text and whether the validate command can run. ValidateAsync posts
 * the numbers to SET_WEKOGRID. On failure it shows the server's error or a generic one; on success
 * it shows a confirmation whose continue action closes the page.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Jeux;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.Services;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.ViewModels.Jeux.Weko
{
    public class WekoPlayViewModel : PageViewModelBase
    {
        private ObservableCollection<int> _selectedNumbers;
        private string _textTirage;
        private readonly DateTime _dateTirage;
        private string _textNumberMissing;
        private int _maxSelection;
        private int _gridSize;

        public CommandAsync ValidateCommand { get; set; }

        public string TextTirage
        {
            set => SetDataBoundProperty(ref _textTirage, value);
            get => _textTirage;
        }

        public string TextNumberMissing
        {
            set => SetDataBoundProperty(ref _textNumberMissing, value);
            get => _textNumberMissing;
        }

        public int GridSize
        {
            set => SetDataBoundProperty(ref _gridSize, value);
            get => _gridSize;
        }

        public int MaxSelection
        {
            set => SetDataBoundProperty(ref _maxSelection, value);
            get => _maxSelection;
        }

        public ObservableCollection<int> SelectedNumbers
        {
            set => SetDataBoundProperty(ref _selectedNumbers, value);
            get => _selectedNumbers;
        }

        public WekoPlayViewModel(
            int gridSize,
            int maxSelection,
            DateTime dateTirage
        )
            : base(StatisticsInfo.Modules.Jeux, BatchProxyService.TrackView.None)
        {
            GridSize = gridSize;
            MaxSelection = maxSelection;
            SelectedNumbers = new ObservableCollection<int>();
            _dateTirage = dateTirage;

            TextTirage = string.Format(TextResources.Jeux_JouerWeko_DateTirage, _dateTirage.ToFormattedDateTime());

            // CanValidate is checked again only when ChangeCanExecute is called from the
            // collection handler.
            ValidateCommand = new CommandAsync(ValidateAsync, CanValidate);
            // Called here because the collection handler is attached only in OnAppearing, so the
            // first text would otherwise stay unset.
            UpdateTextNumberMissing();
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Attached on appearing and removed on disappearing, so selection changes are tracked
            // only while the page is visible.
            SelectedNumbers.CollectionChanged += SelectedNumbers_CollectionChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            SelectedNumbers.CollectionChanged -= SelectedNumbers_CollectionChanged;
        }

        /// <summary>
        /// Uses exact equality: with MaxSelection 5, both four and six numbers keep the command
        /// disabled.
        /// </summary>
        private bool CanValidate() => MaxSelection == SelectedNumbers.Count;

        private async Task ValidateAsync()
        {
            // Checked before the loading flags change, so an offline tap only shows a message.
            if (!IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayMsg(true) { Message = TextResources.Jeux_JouerWeko_ValidationPasInternet });
                return;
            }

            IsLoaded = false;
            IsLoading = true;

            // The server receives each number as its decimal string; for example, 7 becomes "7".
            var payload = new WekoPayload
            {
                Numbers = SelectedNumbers.Select(n => n.ToString()).ToArray(),
            };

            GenericResponse response = await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.SET_WEKOGRID, payload);

            // A failure with no error message shows the generic server error; a failure with a
            // message shows the server's text under an apology title. Both reset IsLoading on the
            // UI thread and keep the page open.
            if (!response.IsSuccessful && string.IsNullOrEmpty(response.ErrorMsg))
            {
                Messenger.Default.Send(new DisplayMsg(false) { Message = TextResources.Jeux_JouerWeko_ErreurServeur });
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = false;
                });
                return;
            }
            else if (!response.IsSuccessful)
            {
                Messenger.Default.Send(new DisplayMsg(false) { Title = TextResources.Commun_PopUp_Desole, Message = response.ErrorMsg });
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = false;
                });
                return;
            }

            // On success, the confirmation's continue action pops this page and then calls
            // RegisterNotificationUI with the Weko origin.
            MessageHelper.DisplayInformation(
                TextResources.Jeux_JouerWeko_ConfirmationTitre,
                string.Format(TextResources.Jeux_JouerWeko_ConfirmationDescription, _dateTirage.ToFormattedDateTime()),
                actionOnContinue: () =>
                    {
                        NavigationService.Pop();
                        NotificationHelper.RegisterNotificationUI(Business.Services.NotificationRegisterOrigin.Weko);
                    });
        }

        private void SelectedNumbers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateTextNumberMissing();
            ValidateCommand.ChangeCanExecute();
        }

        private void UpdateTextNumberMissing()
        {
            // n is how many numbers are still to pick; for example, MaxSelection 5 with 3 selected
            // gives 2 and the plural text, 1 gives the singular text, and 0 the confirmation text.
            int n = MaxSelection - SelectedNumbers.Count;

            if (n == 0)
            {
                TextNumberMissing = TextResources.Jeux_JouerWeko_NombreOK;
            }
            else if (n == 1)
            {
                TextNumberMissing = string.Format(TextResources.Jeux_JouerWeko_ManqueSingulier, n);
            }
            else
            {
                TextNumberMissing = string.Format(TextResources.Jeux_JouerWeko_ManquePluriel, n);
            }
        }
    }
}
