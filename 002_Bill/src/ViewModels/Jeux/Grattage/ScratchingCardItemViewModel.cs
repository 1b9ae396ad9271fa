/*
 * Read-only display model for one scratch card, built from the server response and the owning
 * game's maximum gain. The gains are formatted to strings at construction, and win or loss is read
 * from that formatted text.
 */
using System;
using Bill.Business.Models.Jeux;
using Bill.Business.Utils.Extensions;
using Bill.Utils.Helpers;

namespace Bill.ViewModels.Jeux.Grattage
{
	public class ScratchingCardItemViewModel
	{
		public string NumberId { get; }

		public bool Played { get; }

		public string Gain { get; }

		public string ProductName { get; }

		public DateTime ExpirationDate { get; }

		public string ProductImageUrl { get; }

		public string ProviderImageUrl { get; }

		public string GainMax { get; }

		/// <summary>
		/// Compares formatted text, so a card wins unless its gain string is exactly "0 €"; this
		/// relies on what ToGalmetroPriceString returns for zero.
		/// </summary>
		public bool IsWinner { get { return Gain != "0 €"; } }

		public bool IsLoose { get { return !IsWinner; } }

		public bool IsNotPlayed { get { return !Played; } }

		public string BackgroundImage { get; }

		public string BackgroundImageAlreadyPlayed { get; }

		public ScratchingCardItemViewModel(ScratchingCardResponse scratchingCardResponseResponse, decimal gainMax)
		{
			NumberId = scratchingCardResponseResponse.NumberId;
			Played = scratchingCardResponseResponse.Played;
			Gain = scratchingCardResponseResponse.Gain.ToGalmetroPriceString();
			ProductName = scratchingCardResponseResponse.ProductName;
			ExpirationDate = scratchingCardResponseResponse.ExpirationDate;
			ProductImageUrl = scratchingCardResponseResponse.ProductImageUrl;
			ProviderImageUrl = scratchingCardResponseResponse.ProviderImageUrl;
			GainMax = gainMax.ToGalmetroPriceString();
			// Both image resource names end with the card type's description, one for the
			// unscratched state and one for the already-played state.
			BackgroundImage = "Grattage_Etiquette_a_gratter_" + EnumHelper.GetDescription(scratchingCardResponseResponse.CardType);
			BackgroundImageAlreadyPlayed = "Grattage_Etiquette_deja_gratte_" + EnumHelper.GetDescription(scratchingCardResponseResponse.CardType);
		}
	}
}
