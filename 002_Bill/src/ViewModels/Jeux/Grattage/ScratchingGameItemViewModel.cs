/*
 * Display model for one scratch game: it copies the game fields and wraps each card together with
 * the game's GainMax, so every card in a game shows the same maximum gain. The list view model
 * groups cards under these and reads the regulation fields for acceptance checks.
 */
using System.Collections.Generic;
using System.Linq;
using Bill.Business.Models.Jeux;

namespace Bill.ViewModels.Jeux.Grattage
{
	public class ScratchingGameItemViewModel
	{
		public string Name { get; }

		public string Id { get; }

		public int IdRegulation { get; }

		public string RegulationFormat { get; }

		public IList<ScratchingCardItemViewModel> CardList { get; }

		public string RegulationUrl { get; }

		public string PictureUrl { get; }

		public ScratchingGameItemViewModel(ScratchingGameResponse scratchingGameResponse)
		{
			Name = scratchingGameResponse.Name;
			Id = scratchingGameResponse.Id;
			IdRegulation = scratchingGameResponse.IdRegulation;
			RegulationFormat = scratchingGameResponse.RegulationFormat;
			RegulationUrl = scratchingGameResponse.RegulationUrl;
			// ToList fixes the instances, so CardList.Contains in CardSelected compares the same
			// card objects the view is bound to.
			CardList = scratchingGameResponse.CardList.Select(card => new ScratchingCardItemViewModel(card, scratchingGameResponse.GainMax)).ToList();
			PictureUrl = scratchingGameResponse.PictureUrl;
		}
	}
}
