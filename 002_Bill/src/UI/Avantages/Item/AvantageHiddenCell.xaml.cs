/*
 * Animates a hidden-advantage card through two callbacks that this cell assigns to its view model.
 * Whenever the binding context becomes an AvantagesHiddenItemViewModel, the card is reset upright
 * and opaque with its button shown. The first callback tilts the card about its bottom-right
 * corner. The second straightens it, then turns it out about its top-left corner while fading.
 */
using System;
using System.Threading.Tasks;
using Bill.Controls.Containers;
using Bill.UI.Avantages.Item;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Avantages.Item
{
	[XamlFilePath( "UI/Avantages/Item/AvantageHiddenCell.xaml" )]
	public partial class AvantageHiddenCell : Grid
	{
		public AvantageHiddenCell()
		{
			InitializeComponent();

			// Réduire la marge latérale sur les petits écrans
			if( App.ScreenWidth < 360 )
				this.FrameBorders.Margin = new Thickness( 2, 10, 2, 0 );
				
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			if( this.BindingContext is AvantagesHiddenItemViewModel viewModel )
			{

				// Resetting clears rotation, opacity and button state left on this cell by earlier
				// animations.
				SetAnchorsToBottomRight();
				this.AvantageLayout.Rotation = 0.0d;

				this.AvantageLayout.Opacity = 1.0d;
				this.ShowHiddentAvantageButton.IsVisible = true;

				viewModel.AddAvantageAnimationAsync = () =>
				{

					// Reordonner en dernier
					this.GetContainingView<CollectionViewExtended>().BringCellToFront( this );
					this.ShowHiddentAvantageButton.IsVisible = false;
					SetAnchorsToBottomRight();

					// Animation d'orientation
					return this.AvantageLayout.RotateTo
					(
						10.0d,
						750,
						new Easing( EasingHelper.EaseOutBack )
					);

				};

				viewModel.AddAvantageSuccessAnimationAsync = () =>
				{

					SetAnchorsToBottomRight();
					// At rotation 0, switching the anchor below moves nothing on screen.
					this.AvantageLayout.Rotation = 0.0d;

					// Puis placer en haut à gauche et faire pivoter en disparaissant
					SetAnchorsToTopLeft();
					return ExitAnimation();

				};



			}

		}



		private Task ExitAnimation( uint duration = 250 )
		{
			var composite = new Animation();

			// Both animations start from the card's current rotation and opacity.
			var rotationAnimation = new Animation( value => this.AvantageLayout.Rotation = value, this.AvantageLayout.Rotation, -25, new Easing( EasingHelper.EaseOutBack ) );
			var opacityAnimation = new Animation( value => this.AvantageLayout.Opacity = value, this.AvantageLayout.Opacity, 0, new Easing( EasingHelper.EaseOutBack ) );

			composite.Add( 0, 1.0, rotationAnimation );
			composite.Add( 0, 1.0, opacityAnimation );

			// Commit returns nothing to await, so the method returns a delay of the same length.
			// Both parts span 0 to 1, so the turn to -25 degrees and the fade run together.
			composite.Commit( this, "compositeAnimation", length: duration );

			return Task.Delay( TimeSpan.FromMilliseconds( duration ) );
		}


		private void SetAnchorsToBottomRight()
		{

			this.AvantageLayout.AnchorX = 1.0d;
			this.AvantageLayout.AnchorY = 1.0d;
		}


		private void SetAnchorsToTopLeft()
		{

			this.AvantageLayout.AnchorX = 0.0d;
			this.AvantageLayout.AnchorY = 0.0d;
		}


	}
}
