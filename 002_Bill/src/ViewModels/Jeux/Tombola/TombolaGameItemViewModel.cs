using Bill.Business.Models.Jeux;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;
using Bill.ViewModels.Jeux.Tombola.Game;
using Bill.ViewModels.Jeux.Tombola.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bill.ViewModels.Jeux.Tombola
{
	/// <summary>
	/// The View model used to represent a single Tombola game in list of Tombola.
	/// </summary>
	public class TombolaGameItemViewModel
	{
		/// <summary>
		/// The ID of the tombola.
		/// </summary>
		public int Id { get; }

		/// <summary>
		/// The GUID of the tombola.
		/// </summary>
		public string Guid { get; }

		/// <summary>
		/// The name of the tombola.
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// The ID of the Reglarmant.
		/// </summary>
		public int IdRegulation { get; }

		/// <summary>
		/// The url of the regulation.
		/// </summary>
		public string RegulationUrl { get; }

		/// <summary>
		/// Regulation extension.
		/// </summary>
		public string RegulationFormat { get; }

		/// <summary>
		/// The date of the drawing of the tombola.
		/// </summary>
		public DateTime DateTirage { get; }

		/// <summary>
		/// The end date of the tombola (the date where users can't play challenges for this tombola anymore).
		/// </summary>
		public DateTime DateDesactivationDefi { get; }

		/// <summary>
		/// A formatted representation of the DateTirage.
		/// </summary>
		public string DateFormated => string.Format(TextResources.Tombola_Commun_DateTirage, DateTirage.ToFormattedDate(false, true));

		/// <summary>
		/// A formatted representation of the DateDesactivationDefi.
		/// </summary>
		public string DateDesactivationFormated => string.Format(TextResources.Tombola_DefiListe_DateFin, DateDesactivationDefi.ToFormattedDate(true, true));

		/// <summary>
		/// A flag indicating if the user won the tombola.
		/// </summary>
		public bool HasWon { get; }

		/// <summary>
		/// A flag indicating if the user played all its bulletins for this week.
		/// </summary>
		public bool IsDoneNotPlayed => Status == TombolaGame.TombolaState.FiniNonJouer;

		/// <summary>
		/// The current status of the Tombola game.
		/// </summary>
		public TombolaGame.TombolaState Status { get; }

		/// <summary>
		/// The list of prizes available in the Tombola.
		/// </summary>
		public List<PrizeItemViewModel> Prizes { get; }

		/// <summary>
		/// The list of Challenges available.
		/// </summary>
		public List<ChallengeItemViewModel> Challenges { get; }

		/// <summary>
		/// The list of bulletins of this game.
		/// </summary>
		public List<TombolaBulletinItemViewModel> Bulletins { get; }

		/// <summary>
		/// The list of bulletins not yet played, ready to be played.
		/// </summary>
		[JsonIgnore]
		public List<TombolaBulletinItemViewModel> UnplayedBulletins 
		{ 
			// Returns a new list on every read, so changes to the returned list never reach
			// Bulletins.
			get
			{
				if (Bulletins == null)
				{
					return new List<TombolaBulletinItemViewModel>();
				}

				return Bulletins.Where(j => !j.IsPlayed)
								.ToList();
			}
		}

		/// <summary>
		/// The list of the logos to show for the top brands.
		/// </summary>
		[JsonIgnore]
		public List<string> BrandIconList 
		{
			get
			{
				if (Prizes == null)
				{
					return new List<string>();
				}

				var list = Prizes.Select(j => j.BrandUrl)
					.Take(3)
					.ToList();

				// Pads to exactly three entries so the view can bind three logo slots; one prize
				// gives its logo plus two empty strings.
				while (list.Count < 3)
				{
					list.Add(string.Empty);
				}

				return list;
			}
		}

		/// <summary>
		/// Empty constructor for the <see cref="TombolaGameItemViewModel"/>
		/// </summary>
		public TombolaGameItemViewModel()
		{
		}

		/// <summary>
		/// Constructor for the <see cref="TombolaGameItemViewModel"/>
		/// </summary>
		/// <param name="id">The ID of the tombola.</param>
		/// <param name="guid">The GUID of the Tombola.</param>
		/// <param name="name">The name of the Tombola.</param>
		/// <param name="idRegulation">The ID of the regulation.</param>
		/// <param name="regultionUrl">The url of the regulation.</param>
		/// <param name="regulationFormat">The extension of the regulation.</param>
		/// <param name="dateTirage">The date of the Tombola.</param>
		/// <param name="dateDesactivationDefi">The end date of the Tombola Game.</param>
		/// <param name="hasWon">A flag indicating if the user won.</param>
		/// <param name="status">the status of the Tombola Game.</param>
		/// <param name="prizes">The list of prizes of the tombola.</param>
		/// <param name="challenges">The list of challenges of the tombola.</param>
		/// <param name="bulletins">The list of bulletins of this tombola.</param>
		public TombolaGameItemViewModel(
			int id,
			string guid,
			string name,
			int idRegulation,
			string regultionUrl,
			string regulationFormat,
			DateTime dateTirage,
			DateTime dateDesactivationDefi,
			bool hasWon,
			TombolaGame.TombolaState status,
			List<PrizeItemViewModel> prizes,
			List<ChallengeItemViewModel> challenges,
			List<TombolaBulletinItemViewModel> bulletins)
		{
			Id = id;
			Guid = guid;
			Name = name;
			IdRegulation = idRegulation;
			RegulationUrl = regultionUrl;
			RegulationFormat = regulationFormat;
			DateTirage = dateTirage;
			DateDesactivationDefi = dateDesactivationDefi;
			HasWon = hasWon;
			Status = status;
			Prizes = prizes;
			Challenges = challenges;
			Bulletins = bulletins;
		}

		/// <summary>
		/// Creates a new instance of the ViewModel using a Tombola Game model
		/// </summary>
		/// <param name="t">The input Tombola Game</param>
		/// <returns>A new instance of the ViewModel</returns>
		public static TombolaGameItemViewModel FromTombolaGame(TombolaGame t)
		{
			// Unlike MapFromTombolaGame, a null Prizes, Challenges or Bulletins list on the model
			// throws here.
			var prizes = t.Prizes.Select(prize => PrizeItemViewModel.MapFromPrize(prize)).ToList();
			
			var challengeItemViewModel = t.Challenges.Select(challenge => ChallengeItemViewModel.MapFromChallenge(challenge)).ToList();
			
			var tombolaBulletinItemViewModel = t.Bulletins.Select(bulletin => TombolaBulletinItemViewModel.MapFromTombolaBulletin(bulletin)).ToList();
			
			return new TombolaGameItemViewModel(t.Id, t.Guid, t.Name, t.IdRegulation, t.RegulationUrl, t.RegulationFormat, t.DateTirage, t.DateDesactivationDefi, t.HasWon, t.Status, prizes, challengeItemViewModel, tombolaBulletinItemViewModel);
		}


		public static TombolaGameItemViewModel MapFromTombolaGame(TombolaGame tombolaGame)
		{
			int id = tombolaGame.Id;
			string guid = tombolaGame.Guid;
			string name = tombolaGame.Name;
			int idRegulation = tombolaGame.IdRegulation;
			string regultionUrl = tombolaGame.RegulationUrl;
			string regulationFormat = tombolaGame.RegulationFormat;
			DateTime dateTirage = tombolaGame.DateTirage;
			DateTime dateDesactivationDefi = tombolaGame.DateDesactivationDefi;
			bool hasWon = tombolaGame.HasWon;
			TombolaGame.TombolaState status = tombolaGame.Status;
			// Null model lists stay null here; UnplayedBulletins and BrandIconList then return
			// empty lists.
			List<PrizeItemViewModel> prizes = tombolaGame.Prizes?.Select(prize => PrizeItemViewModel.MapFromPrize(prize)).ToList();
			List<ChallengeItemViewModel> challenges = tombolaGame.Challenges?.Select(challenge => ChallengeItemViewModel.MapFromChallenge(challenge)).ToList();
			List<TombolaBulletinItemViewModel> bulletins = tombolaGame.Bulletins?.Select(bulletin => TombolaBulletinItemViewModel.MapFromTombolaBulletin(bulletin)).ToList();
			
			TombolaGameItemViewModel item = new TombolaGameItemViewModel(id, guid, name, idRegulation, regultionUrl, regulationFormat, dateTirage, dateDesactivationDefi, hasWon, status, prizes, challenges, bulletins);
			
			return item;
		}
	}
}
