/*
 * Lets the user play tombola bulletins from a modal page in one of two ways: dragging or
 * vertically swiping a single bulletin onto the animation grid (the urn), or tapping to play them
 * all. Both paths move bulletins toward the center of AnimationFix and start the screen and water
 * animations after a short delay. They then fade in a label showing the bulletin count or number
 * before asking the view model to call the server. The view model answers through two events that
 * choose the check or error animation. The fields _isPlayAll and _singleBulletinView carry the
 * current mode across these asynchronous callbacks.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using static Bill.Controls.Containers.PanContainer;
using Bill.Controls.Navigation;
using Bill.Services;
using Bill.Utils.Extensions;
using Bill.ViewModels.Jeux.Tombola;
using Bill.ViewModels.Jeux.Tombola.Game;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Tombola.Game
{
	public partial class TombolaPlayBulletinsPageModal : ContentPageBaseModal
	{
		/// <summary>
		/// Set from BindingContext; the play handlers dereference it, so the binding context must
		/// be assigned before any bulletin is played.
		/// </summary>
		private TombolaPlayBulletinsModalViewModel _viewModel;
		/// <summary>
		/// Captured when play-all starts and used later to choose singular or plural text.
		/// </summary>
		private int _bulletinsCount;
		/// <summary>
		/// The bulletin being played alone; set before its move animation and cleared once the
		/// server response has been animated.
		/// </summary>
		private TombolaBulletinView _singleBulletinView;
		/// <summary>
		/// True during a play-all run; it blocks a second tap, selects the label margins and
		/// decides whether the check animation closes the modal.
		/// </summary>
		private bool _isPlayAll;


		public TombolaPlayBulletinsPageModal() : base(false, false)
		{
			InitializeComponent();
			// A vertical swipe on a bulletin plays it directly, the same as dropping it on the
			// urn.
			TombolaBulletinsContainerPart.BulletinPanVerticalSwipeDone += TombolaBulletinsContainerPartVerticalSwipeDone;
		}


		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// A cleared context is ignored, so the previous view model stays referenced.
			if (BindingContext == null)
				return;

			_viewModel = (TombolaPlayBulletinsModalViewModel)BindingContext;

			// Server results come back through these events and drive the final check or error
			// animation.
			_viewModel.OnSinglePlayServerResponse += ViewModelOnSinglePlayServerResponse;
			_viewModel.OnPlayAllServerResponse += ViewModelOnPlayAllServerResponse;
		}


		private void GridAnimationsPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only height changes matter, because the label margins are proportional to
			// HeightRequest.
			if (e.PropertyName != HeightRequestProperty.PropertyName)
				return;

			SetLabelMargin();
		}


		/// <summary>
		/// Margins are fractions of the grid's HeightRequest; for a height of 200 this gives left
		/// 92 and bottom 42 in play-all mode, and 100 and 50 for a single bulletin.
		/// </summary>
		private void SetLabelMargin()
		{
			if (_isPlayAll)
				BulletinsNumber.Margin = new Thickness(GridAnimations.HeightRequest * 0.46, 0, 0, GridAnimations.HeightRequest * 0.21);
			else
				BulletinsNumber.Margin = new Thickness(GridAnimations.HeightRequest * 0.5, 0, 0, GridAnimations.HeightRequest * 0.25);
		}


		public void PlayAllTapped(object sender, EventArgs e)
		{
			// Further taps are ignored while a play-all run is underway.
			if (_isPlayAll)
				return;

			// Without a view model or a network connection, an info banner is shown and no state
			// changes.
			if (_viewModel == null || !_viewModel.IsNetworkConnected)
			{
				Messenger.Default.Send(new DisplayStatusMessage(TextResources.Commun_Bandeau_PasInternet, DisplayStatusMessage.Severity.Info));
				return;
			}

			// Set before SetLabelMargin so that the play-all margins are applied.
			_isPlayAll = true;

			_viewModel.IsDragging = true;

			var centerLocation = AnimationFix.GetAbsoluteCenterLocation();

			// Counted before the animation, so the label reflects the bulletins present at tap
			// time.
			_bulletinsCount = TombolaBulletinsContainerPart.Bulletins.Count;

			SetLabelMargin();

			TombolaBulletinsContainerPart.AnimatteAllBulletinsToPosition(centerLocation.X, centerLocation.Y, () =>
			{
				// The completion callback may not run on the UI thread, so the view changes are
				// marshalled back to it.
				ThreadHelper.InvokeOnUIThread(() =>
				{
					_viewModel.IsDragging = false;
					AnimationScreen.Pause();
					AnimationScreen.Opacity = 0;

					AnimateIdBulletinsAndCheckForPlayAllAsync().FireAndForget();
				}, false);
			});

			// On attend le début du bougé pour lancer la machine
			Task.Delay(250)
				.ContinueWith(g => ThreadHelper.InvokeOnUIThread(() =>
				{
					AnimationScreen.Opacity = 1;
					AnimationWater.Opacity = 1;

					AnimationScreen.Play();
					AnimationWater.Play();
				}, false));
		}


		/// <summary>
		/// While a bulletin is panned, IsDragging tracks whether its center is currently over the
		/// urn.
		/// </summary>
		private void TombolaBulletinsContainerPartPanRunning(object sender, PanEventArgs e)
		{
			if (IsOnUrne(e.NewXCenter, e.NewYCenter))
				_viewModel.IsDragging = true;
			else
				_viewModel.IsDragging = false;
		}


		private void TombolaBulletinsContainerPartPanCompleted(object sender, PanEventArgs panEventArgs)
		{
			// Si on reçoit un BulletinPanCompleted, c'est qu'un bulletin a été lâché. Si on est sur l'urne, il faut l'animater
			if (_viewModel == null)
			{
				// With no view model, a dropped bulletin simply springs back.
				ResetTranslation(panEventArgs.ElementPan);
				return;
			}

			if(IsOnUrne(panEventArgs.NewXCenter, panEventArgs.NewYCenter))
				PlaySingleBulletinTransition((TombolaBulletinView)panEventArgs.ElementPan);
			else
				ResetTranslation(panEventArgs.ElementPan);
		}


		/// <summary>
		/// Moves the bulletin back to its resting place over 250 ms.
		/// </summary>
		private void ResetTranslation(View movingBulletinView) =>
			movingBulletinView.TranslateTo(0, 0, 250, Easing.CubicInOut);


		private void TombolaBulletinsContainerPartVerticalSwipeDone(object sender, EventArgs e)
			=> PlaySingleBulletinTransition((TombolaBulletinView)sender);


		private void PlaySingleBulletinTransition(TombolaBulletinView bulletinView)
		{
			// The cast assumes the bulletin view is bound to a TombolaBulletinItemViewModel.
			var bulletinItemViewModel = (TombolaBulletinItemViewModel)bulletinView.BindingContext;

			// A bulletin rejected by the view model springs back and the dragging state is
			// cleared.
			if (!_viewModel.VerifyContext(bulletinItemViewModel))
			{
				ResetTranslation(bulletinView);
				_viewModel.IsDragging = false;
				return;
			}

			_singleBulletinView = bulletinView;

			// Switches to single mode so that the margins and the response handling follow the
			// single path.
			_isPlayAll = false;

			var centerLocation = AnimationFix.GetAbsoluteCenterLocation();

			SetLabelMargin();

			// Dragging stays disabled for the rest of this play; only the error branch of the
			// single response re-enables it.
			TombolaBulletinsContainerPart.DisableDragNDrop();

			// The length matches the play-all duration, so both modes move at the same pace.
			TombolaBulletinsContainerPartView.AnimateBulletinToPosition(bulletinView, centerLocation.X, centerLocation.Y, null)
				.Commit(this, "compositeAnimation", length: (uint)TombolaBulletinsContainerPartView.PlayAllBulletinsAnimationDuration.TotalMilliseconds, finished: (d, l) =>
				{
					_viewModel.IsDragging = false;
					AnimationScreen.Pause();
					AnimationScreen.Opacity = 0;

					AnimateIdBulletinsAndCheckForPlayAllAsync(bulletinItemViewModel.Number.ToString()).FireAndForget();
				});

			// Pour eviter un clignotement, il est necessaire de faire un play avec un léger délais
			Task.Delay(50)
				.ContinueWith(g => ThreadHelper.InvokeOnUIThread(() =>
				{
					AnimationScreen.Opacity = 1;
					AnimationWater.Opacity = 1;

					AnimationScreen.Play();
					AnimationWater.Play();
				}, false));
		}


		/// <summary>
		/// Uses strict inequalities, so a point exactly on an edge of GridAnimations counts as
		/// outside; coordinates are compared against Bounds in the parent's space.
		/// </summary>
		public bool IsOnUrne(double x, double y)
		{
			if (GridAnimations.Bounds.Left >= x || x >= GridAnimations.Bounds.Right)
				return false;

			if (GridAnimations.Bounds.Top >= y || y >= GridAnimations.Bounds.Bottom)
				return false;

			return true;
		}


		/// <summary>
		/// Plays the shake animation whenever the size changes; handlers are removed before being
		/// added so repeated size changes don't stack subscriptions.
		/// </summary>
		public void AnimationShakeMachine_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName != HeightProperty.PropertyName && e.PropertyName != WidthProperty.PropertyName)
				return;

			AnimationShakeMachine.OnFinish -= AnimationViewStart_OnFinish;
			AnimationShakeMachine.OnFinish += AnimationViewStart_OnFinish;

			AnimationShakeMachine.OnPlay -= AnimationViewStart_OnPlay;
			AnimationShakeMachine.OnPlay += AnimationViewStart_OnPlay;

			AnimationShakeMachine.Play();
		}


		/// <summary>
		/// While the shake plays, the static AnimationFix is hidden and the clover loops.
		/// </summary>
		private void AnimationViewStart_OnPlay(object sender, EventArgs e)
		{
			AnimationFix.Opacity = 0;

			AnimationShakeMachine.Opacity = 1;
			AnimationFloatingClover.Opacity = 1;

			AnimationFloatingClover.Play();
			AnimationFloatingClover.Loop = true;
		}


		private void AnimationViewStart_OnFinish(object sender, EventArgs e)
		{
			AnimationShakeMachine.Opacity = 0;
			AnimationFix.Opacity = 1;
		}


		private void AnimationScreen_OnFinish(object sender, EventArgs e)
			=> AnimationScreen.Opacity = 0;


		private void AnimationWater_OnFinish(object sender, EventArgs e)
			=> AnimationWater.Opacity = 0;


		/// <summary>
		/// Runs after the bulletins reach the urn and branches on _isPlayAll; for example, a count
		/// of 1 uses Tombola_Bulletin_Joue and a count of 3 uses Tombola_Bulletin_Joues.
		/// </summary>
		private async Task AnimateIdBulletinsAndCheckForPlayAllAsync(string bulletinIdForSingleCase = null)
		{
			// Si c'est le Play All, on affiche le nombre de bulletins joués et on appelle le WS
			if (_isPlayAll)
			{
				_viewModel.BulletinsNumber = _bulletinsCount == 1 ?
					string.Format(TextResources.Tombola_Bulletin_Joue, _bulletinsCount) :
					string.Format(TextResources.Tombola_Bulletin_Joues, _bulletinsCount);

				await BulletinsNumber.FadeTo(1, 250, Easing.SinIn);
				// The command's result comes back through OnPlayAllServerResponse.
				_viewModel?.PlayAllCommand?.Execute(null);
			}
			// Sinon on affiche le numéro du ticket et on appelle le WS
			else
			{
				_viewModel.BulletinsNumber = bulletinIdForSingleCase ?? "";

				await BulletinsNumber.FadeTo(1, 250, Easing.SinIn);
				// Reads the bulletin from _singleBulletinView, so that field must still be set
				// when the fade ends.
				_viewModel.CallPlayBulletin((TombolaBulletinItemViewModel)_singleBulletinView.BindingContext).FireAndForget();
			}
		}


		/// <summary>
		/// The label fade-out is not awaited; the result animation starts alongside it.
		/// </summary>
		private void ViewModelOnPlayAllServerResponse(object sender, bool serverResponse)
		{
			BulletinsNumber.FadeTo(0, 250, Easing.SinIn);

			if (serverResponse)
			{
				AnimationCheck.Opacity = 1;
				AnimationCheck.Play();
			}
			// En cas d'erreur, on resynchronise la liste des bulletins via l'appel de la première étape
			else
			{
				AnimationErrorCheck.Opacity = 1;
				AnimationErrorCheck.Play();

				_viewModel.CurrentGame = new TombolaGameItemViewModel();
				_viewModel.OnAppearingAsync().FireAndForget();
			}
		}


		private void ViewModelOnSinglePlayServerResponse(object sender, bool serverResponse)
		{
			BulletinsNumber.FadeTo(0, 250, Easing.SinIn);

			if (serverResponse)
			{
				AnimationCheck.Opacity = 1;
				AnimationCheck.Play();

				// The remaining bulletins are rearranged around the played one before the
				// reference is dropped.
				TombolaBulletinsContainerPart.AnimateOtherBulletinsOnPLay(_singleBulletinView);
				_singleBulletinView = null;
			}
			else
			{
				// On failure the bulletin glides from its current translation back to its origin
				// while its scale grows from 0 to 1 over 250 ms.
				var revertAnimationX = new Animation(value => _singleBulletinView.TranslationX = value, _singleBulletinView.TranslationX, 0);
				var revertAnimationY = new Animation(value => _singleBulletinView.TranslationY = value, _singleBulletinView.TranslationY, 0);
				var revertAnimationScale = new Animation(value => _singleBulletinView.Scale = value, 0, 1);

				Animation revertAnimation = new Animation();
				revertAnimation.Add(0, 1, revertAnimationX);
				revertAnimation.Add(0, 1, revertAnimationY);
				revertAnimation.Add(0, 1, revertAnimationScale);

				// Committed under the same animation name as the single-play move on this page.
				revertAnimation.Commit(this, "compositeAnimation", length: 250, finished: (d, l) =>
				{
					AnimationErrorCheck.Opacity = 1;
					AnimationErrorCheck.Play();

					TombolaBulletinsContainerPart.EnableDragNDrop();

					_singleBulletinView = null;
				});
			}
		}


		/// <summary>
		/// Resetting progress and pausing lets the error animation replay from the start next time.
		/// </summary>
		private void AnimationErrorCheck_OnFinish(object sender, EventArgs e)
		{
			AnimationErrorCheck.Opacity = 0;
			AnimationErrorCheck.Progress = 0;
			AnimationErrorCheck.Pause();

			// A failed play-all only clears the flag, allowing another tap, and leaves the modal
			// open.
			if (_isPlayAll)
			{
				_isPlayAll = false;
			}
		}


		private void AnimationCheck_OnFinish(object sender, EventArgs e)
		{
			AnimationCheck.Opacity = 0;
			AnimationCheck.Progress = 0;
			AnimationCheck.Pause();

			if (_isPlayAll)
			{
				// Only a successful play-all closes the modal; single plays keep the page open.
				DependencyService.Get<NavigationService>().PopModal();

				_isPlayAll = false;
			}
		}
	}
}
