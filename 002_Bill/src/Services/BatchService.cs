/*
 * Sends analytics tags to a platform IBatchService that the Xamarin.Forms DependencyService
 * resolves once, in the constructor. Views and events both go through TrackEvent, keyed by the
 * enum member's ToString name, so renaming a member changes the tag that is sent. User properties
 * go through SetAttribute in the same way. Every public method returns early without sending
 * anything when App.AppContext.IsMc18 is true. Opt-in values are kept in fields and forwarded,
 * with the installation id, to NotificationService.
 */
using System;
using Xamarin.Forms;
using Bill.Business.Services;

namespace Bill.Services
{
    public class BatchService
    {

        #region Public Fields

        /// <summary>
        /// TagView sends member names verbatim, so None is sent as the literal event name None if
        /// passed.
        /// </summary>
        public enum TrackView
        {
            None,
            WekoHome,
            GrattageHome,
            TicketsFactures,
            Prospectus,
            Plan,
            MonMagasin,
            MonCompte,
            MaSelection,
            ListeMemo,
            LeMarche,
            ChangerMagasin,
            Billetterie,
            FileAttente
        }

        public enum TrackEvent
        {
            GrattageGagnant,
            AjoutBonCarte,
            AjoutDeuxBonCarte,
            AjoutTroisBonCarte,
            WekoGagnant,
            AjoutListeMemo,
            ScanProduit,
            FileAttenteBonneNote
        }

        public enum UserProperties
        {
            EstEncarte

        }

        #endregion

        #region Private Field

        private string _optinJeux;
        private string _optinCom;
        private readonly IBatchService _batchService;

        #endregion

        #region Propreties

        /// <summary>
        /// Read from the platform service on every access; the value is not cached here.
        /// </summary>
        public string InstalationId
        {
            get
            {
                return _batchService.GetInstalationId();
            }
        }
        #endregion

        #region Constructor

        public BatchService()
        {
            _batchService = DependencyService.Get<IBatchService>();
        }
        #endregion

        #region Methods Public

        /// <summary>
        /// Both opt-ins are stored before sending. NotificationService is resolved on each call
        /// rather than held in a field.
        /// </summary>
        public void SendOptinAndMobinaute(string optinJeux, string optinCom)
        {
            if (App.AppContext.IsMc18)
                return;

            _optinCom = optinCom;
            _optinJeux = optinJeux;
            string installationId = _batchService.GetInstalationId();
            DependencyService.Get<NotificationService>().SendMobinauteAndOptinToServer(installationId, _optinCom, _optinJeux);
        }

        public void TagView(TrackView tagKey)
        {
            if (App.AppContext.IsMc18)
                return;

            // Views share the TrackEvent call with events, so a view and an event with the same
            // member name produce the same tag.
            _batchService.TrackEvent(tagKey.ToString());
        }

        public void TagEvent(TrackEvent tagKey)
        {
            if (App.AppContext.IsMc18)
                return;

            _batchService.TrackEvent(tagKey.ToString());
        }

        public void TagUserPropertie(UserProperties tagKey, object value)
        {
            if (App.AppContext.IsMc18)
                return;

            // The value is passed untyped, so its type is whatever the caller supplies.
            _batchService.SetAttribute(tagKey.ToString(), value);
        }
        #endregion
    }
}
