/*
 * Turns a TombolaGame business model into a read-only view model for one entry in the tombola
 * list. FromTombolaGame maps the game's prizes, challenges and bulletins into their item view
 * models. It passes those lists and the scalar fields to the constructor, which only stores them.
 * Derived properties format the draw date and the challenge end date with localized resource
 * templates. They also filter the bulletins not yet played and build a brand icon list of fixed
 * length. The two JsonIgnore properties are recomputed on each read and left out of JSON
 * serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bill.Business.Models.Jeux;
using static Bill.Business.Models.Jeux.TombolaGame;
using Newtonsoft.Json;
using Bill.ViewModels.Jeux.Tombola.Result;
using Bill.ViewModels.Jeux.Tombola.Game;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;

namespace Bill.ViewModels.Jeux.Tombola.TombolaList
{
    public class TombolaItemViewModel
    {
        #region Public

        public int Id { get; }

        public string Guid { get; }
        public string Name { get; }

        public int IdRegulation { get; }

        public string RegulationUrl { get; }

        public string RegulationFormat { get; }

        public DateTime DateTirage { get; }

        public DateTime DateDesactivationDefi { get; }

        public string DateFormated => string.Format(TextResources.Tombola_Commun_DateTirage, DateTirage.ToFormattedDate(false, true));

        public string DateDesactivationFormated => string.Format(TextResources.Tombola_DefiListe_DateFin, DateDesactivationDefi.ToFormattedDate(true, true));

        public bool HasWon { get; }

        /// <summary>
        /// True only for the FiniNonJouer state; every other TombolaState gives false.
        /// </summary>
        public bool IsDoneNotPlayed => Status == TombolaState.FiniNonJouer;

        public TombolaState Status { get; }


        public List<PrizeItemViewModel> Prizes { get; }

        public List<ChallengeItemViewModel> Challenges { get; }

        public List<BulletinItemViewModel> Bulletins { get; }

        #endregion


        public TombolaItemViewModel(int id,
                                    string guid,
                                    string name,
                                    int idRegulation,
                                    string regultionUrl,
                                    string regulationFormat,
                                    DateTime dateTirage,
                                    DateTime dateDesactivationDefi,
                                    bool hasWon,
                                    TombolaState status,
                                    List<PrizeItemViewModel> prizes,
                                    List<ChallengeItemViewModel> challenges,
                                    List<BulletinItemViewModel> bulletins)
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



        //Factory
        public static TombolaItemViewModel FromTombolaGame(TombolaGame t)
        {
            // Each projection runs at once through ToList, so the view model holds new lists
            // rather than lazy queries. A null Prizes, Challenges or Bulletins on the game makes
            // Select throw.
            var prizes = t.Prizes.Select(v => new PrizeItemViewModel(v.Name, v.Quantity, v.PriceValue, v.Rang, v.HadWon, v.HadTake, v.LimitDate, v.PictureUrl, v.BrandUrl, v.Description, v.MentionsLegales, v.TypeRetrait, v.WinningNumbers)).ToList();
            var challenges = t.Challenges.Select(v => new ChallengeItemViewModel(v.Id, v.Title, v.SubTitle, v.Description, v.CompteurRealises, v.CompteurMax)).ToList();
            var bulletins = t.Bulletins.Select(v => new BulletinItemViewModel(v.Id, v.IsPlayed, v.Number, v.ChallengeId)).ToList();
            return new TombolaItemViewModel(t.Id, t.Guid, t.Name, t.IdRegulation, t.RegulationUrl, t.RegulationFormat, t.DateTirage, t.DateDesactivationDefi, t.HasWon, t.Status, prizes, challenges, bulletins);
        }

        /// <summary>
        /// Built anew on each read. A null Bulletins gives an empty list rather than null;
        /// otherwise it keeps only the bulletins whose IsPlayed is false, in their original order.
        /// </summary>
        [JsonIgnore]
        public List<BulletinItemViewModel> UnplayedBulletins => Bulletins == null ? new List<BulletinItemViewModel>() : Bulletins.Where(j => !j.IsPlayed).ToList();

        [JsonIgnore]
        public List<string> BrandIconList
        {
            get
            {
                // A null Prizes gives an empty list, not three padded entries.
                if (Prizes == null)
                    return new List<string>();
                else
                {
                    // Takes at most the first three prize brand URLs, null values included, then
                    // pads with empty strings so this branch always returns exactly three entries.
                    // For example, two prizes give [url1, url2, empty].
                    var iconsList = Prizes.Select(j => j.BrandUrl).Take(3).ToList();
                    while (iconsList.Count < 3)
                    {
                        iconsList.Add(string.Empty);
                    }

                    return iconsList;
                }

            }
        }



    }
}
