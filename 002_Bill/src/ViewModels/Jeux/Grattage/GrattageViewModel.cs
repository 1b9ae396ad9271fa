/*
 * Runs one scratch-card popup. The view reports the scratched percentage, and once it passes 30
 * the card is posted to the server as scratched, once per instance. When the result is revealed
 * and scratching has stopped, a "GrattageDone" message is sent. Closing the popup tells the list
 * to reload if the card was reported, and asks for a store review after a winning card.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;
using Bill.Core.Commands;
using System;
using Bill.Business.Models.Jeux;
using Bill.Core;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Models.Services;
using Bill.Services;
using Bill.Business.Utils.Extensions;
using Bill.Business.Services.StoreReview;
using Bill.Business.Services.Statistics;

namespace Bill.ViewModels.Jeux.Grattage
{
    public class GrattageViewModel : PageViewModelBase
	{
		/// <summary>
		/// Set before the POST so later percent updates cannot send it again; it also gates the
		/// list reload and the review request on close.
		/// </summary>
		private bool _hasTellGain;
		private ScratchingCardItemViewModel _card;
		private int _percentScrached;
		private bool _isScratching;
		private bool _resultRevealed;

		#region Properties

		public Command ClosePopupCommand
		{
			get
			{
				return new CommandAsync(ClosePopupAsync);
			}
		}

		public ScratchingCardItemViewModel Card
		{
			get { return _card; }
			set { SetDataBoundProperty(ref _card, value); }
		}

		public bool IsScratching
		{
			get { return _isScratching; }
			set
			{
				// A change to either IsScratching or ResultRevealed can complete the pair, so both
				// setters call ClearCardAfterRequest.
				if (SetDataBoundProperty(ref _isScratching, value))
				{
					ClearCardAfterRequest();
				}
			}
		}

		bool ResultRevealed
		{
			get { return _resultRevealed; }
			set
			{
				if (_resultRevealed != value)
				{
					_resultRevealed = value;
					ClearCardAfterRequest();
				}
			}
		}

		public int PercentScrached
		{
			get { return _percentScrached; }
			set
			{
				SetDataBoundProperty(ref _percentScrached, value);
				// Every percent update starts a check, but only the first value above 30 acts.
				CheckValueAsync().FireAndForget();
			}
		}

		public string Title { get { return TextResources.Jeux_ListeGrattage_TitreVue; } }

		#endregion

		#region Constructeurs & destructeurs

		public GrattageViewModel() : base(StatisticsInfo.Modules.Grattage)
		{
		}

		#endregion

		#region Commandes
		
		private async Task CheckValueAsync()
		{
			// Example: 25 does nothing, 31 posts the card, and a later 60 is skipped because of
			// the flag.
			if (!_hasTellGain && PercentScrached > 30)
			{
				_hasTellGain = true;
				var payload = new ScratchedCardPayload
				{
					NumberId = Card.NumberId
				};

				await DependencyService.Get<HttpService>()
					.Post<GenericResponse>(ServiceDescriptor.SET_SCRATCHEDCARD, payload);
				// If the finger is still down, GrattageDone waits until IsScratching turns false.
				ResultRevealed = true;
			}			
		}

		private void ClearCardAfterRequest()
		{
			if (ResultRevealed && !IsScratching)
			{
				Messenger.Default.Send("GrattageDone");
				// Resetting the flag enters the setter again, which calls this method, but it
				// stops because ResultRevealed is now false.
				ResultRevealed = false;
			}
		}

		private async Task ClosePopupAsync()
		{
			if (_hasTellGain)
			{
				Messenger.Default.Send("GrattageListViewChanged");
			}

			await NavigationService.PopPopupAsync();

			await Task.Delay(500);

			NotificationHelper.RegisterNotificationUI(NotificationRegisterOrigin.Grattage);

			if (_hasTellGain)
			{
				Messenger.Default.Send("GrattageListViewChanged");
			}

			// A review is requested only for a winning card that this popup reported.
			if (_card.IsWinner && _hasTellGain)
			{
				AskForNotation();
			}
		}

		private void AskForNotation()
		{
			DependencyService.Get<StoreReviewClient>().RequestForReviewAsync(false).FireAndForget();
		}
		#endregion

		#region Surcharges

		public override bool CanAccessToService()
		{
			return !ServiceDescriptor.SET_SCRATCHEDCARD.IsInMaintenance();
		}

		#endregion
	}
}
