using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Bill.Business.Models.Referentials;
using Bill.Business.Resources;
using Bill.Business.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace Bill.Tests.Home
{
    /// <summary>
    /// The in-store check the queue tickets make (GeolocationPopinService): within 5 km of the store
    /// the customer goes on as in the store; farther, or without a position, a confirmation is asked
    /// and quitting it refuses the screen.
    /// </summary>
    [Collection(BillSettingsCollection.Name)]
    public class InStoreCheckTests : IDisposable
    {
        private const string StoreName = "Bill Hyper Lyon Confluence";
        private readonly List<AlertArguments> _alerts = new List<AlertArguments>();
        private bool _answer;

        public InStoreCheckTests()
        {
            OneTrustTests.FormsTestPlatform.Init();
            // A closed app session's status views would take this check's messages.
            GalaSoft.MvvmLight.Messaging.Messenger.Reset();
            // Main-thread work an earlier test queued (a closed session's banner animation) is not this check's to run.
            while (OneTrustTests.FormsTestPlatform.MainThreadQueue.TryDequeue(out _)) { }
            // Without a platform a page keeps its alerts pending; the test answers them instead.
            typeof(VisualElement).GetProperty("IsPlatformEnabled", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                ?.SetValue(Application.Current.MainPage, true);
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
            {
                // Every alert is answered (an unanswered one would keep the test waiting), but only the
                // check's own questions are counted: an earlier test's consent pages may still alert.
                if (alert.Title == TextResources.FileAttente_Dialog_Titre)
                    _alerts.Add(alert);
                alert.SetResult(_answer);
            });
            AppContext.Context.CurrentMagasin = new ReferentialMagasin
            {
                Name = StoreName,
                Coordonnees = new CoordonneesMagasinResponse { Latitude = 45.7406, Longitude = 4.8157 }
            };
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            Environment.SetEnvironmentVariable("BILL_LATITUDE", null);
            Environment.SetEnvironmentVariable("BILL_LONGITUDE", null);
        }

        private (bool CanNavigate, bool IsInMagasinArea) Verify(string latitude, string longitude, bool answer)
        {
            Environment.SetEnvironmentVariable("BILL_LATITUDE", latitude);
            Environment.SetEnvironmentVariable("BILL_LONGITUDE", longitude);
            _answer = answer;
            (bool, bool)? result = null;
            var context = new GeolocationPopinContext((canNavigate, isInMagasinArea) => result = (canNavigate, isInMagasinArea),
                TextResources.FileAttente_Dialog_Titre, TextResources.FileAttente_Dialog_GeolocErrorMessage, CancellationToken.None);

            var verification = new GeolocationPopinService().VerifyLocation(context);
            // What a caller that awaits the check sees once it ends.
            var seenAtTheEnd = verification.ContinueWith(_ => result, TaskContinuationOptions.ExecuteSynchronously);
            // The confirmation is shown on the main thread: run what was queued for it.
            var deadline = DateTime.Now.AddSeconds(10);
            while (!verification.IsCompleted && DateTime.Now < deadline)
            {
                if (OneTrustTests.FormsTestPlatform.MainThreadQueue.TryDequeue(out var action))
                    action();
                else
                    Thread.Sleep(10);
            }

            Assert.True(verification.IsCompleted);
            Assert.Equal(result, seenAtTheEnd.Result);
            return result.Value;
        }

        [Fact]
        public void InTheStore_GoesOn_AsInTheStore_WithoutAsking()
        {
            var result = Verify("45.7410", "4.8160", answer: false);

            Assert.Equal((true, true), result);
            Assert.Empty(_alerts);
        }

        [Theory]
        // quitting the confirmation refuses the screen
        [InlineData(false, false)]
        // going on anyway: the ticket is taken as out of the store
        [InlineData(true, true)]
        public void FarFromTheStore_AsksFirst(bool answer, bool canNavigate)
        {
            var result = Verify("48.8552", "2.3725", answer);

            Assert.Equal((canNavigate, false), result);
            var alert = Assert.Single(_alerts);
            Assert.Equal(string.Format(TextResources.GeolocationPopin_Dialog_DistanceMessage, StoreName), alert.Message);
        }

        [Fact]
        public void WithoutAPosition_TellsSo_AndQuittingRefuses()
        {
            var result = Verify(null, null, answer: false);

            Assert.Equal((false, false), result);
            var alert = Assert.Single(_alerts);
            Assert.Equal(string.Format(TextResources.FileAttente_Dialog_GeolocErrorMessage, StoreName), alert.Message);
        }
    }
}
