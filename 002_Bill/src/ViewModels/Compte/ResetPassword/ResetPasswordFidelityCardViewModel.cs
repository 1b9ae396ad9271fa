/*
 * Page model for the fidelity card password reset page; its Url and Title arrive as navigation
 * parameters. The constructor checks connectivity. Offline, it sends a no-connection status
 * message and sets NoConnectionNoData; online, it shows loading until PageLoadedCommand marks the
 * page loaded.
 */
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Resources;
using Bill.Business.Services.Statistics;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using Xamarin.Forms;

namespace Bill.ViewModels.Compte.ResetPassword
{
    public class ResetPasswordFidelityCardViewModel : PageViewModelBase
    {
        #region Keys

        internal const string UrlKey = "Url";
        internal const string TitleKey = "Title";

        #endregion
        #region Properties

        public string Url { get; set; }
        public string Title { get; set; }

        #endregion

        #region Commands

        public Command PageLoadedCommand => new Command(PageLoaded);

        #endregion

        #region Constructor

        public ResetPasswordFidelityCardViewModel()
            : base(
                  StatisticsInfo.Modules.Account,
                  Business.Services.BatchProxyService.TrackView.None)
        {
            CheckConnectivity();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// After each parameter is stored, both properties are recomputed from the whole
        /// collection, so keys can arrive in any order. A missing key leaves its property null, and
        /// with duplicate keys the first match wins.
        /// </summary>
        internal override void AddParameter(string key, string value)
        {
            base.AddParameter(key, value);

            Title = Parameters.FirstOrDefault(parameter => parameter.Key == TitleKey)?.Value;
            Url = Parameters.FirstOrDefault(parameter => parameter.Key == UrlKey)?.Value;
        }

        #endregion

        #region Private methods

        private void CheckConnectivity()
        {
            if (!IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayStatusMessage(
                    DisplayStatusMessage.GeneralMessage.NoConnection,
                    DisplayStatusMessage.Severity.Information));

                NoConnectionNoData = true;
            }
            else
            {
                // Loading stays on until PageLoadedCommand runs.
                IsLoaded = false;
                IsLoading = true;
            }
        }

        private void PageLoaded()
        {
            IsLoaded = true;
            IsLoading = false;
        }

        #endregion
    }
}
