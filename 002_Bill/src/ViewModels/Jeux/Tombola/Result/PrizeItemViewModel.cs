/*
 * Wraps one prize for display: the constructor stores each value unchanged, MapFromPrize fills it
 * from a Prize, and the computed properties turn the stored values into labels. Win labels depend
 * on WinningNumbers and HadWon, legal text is reshaped only when present, and the banner text is
 * picked from Rang.
 */
using System;
using System.Globalization;
using System.Linq;
using Bill.Business.Models.Jeux;
using Bill.Business.Resources;

namespace Bill.ViewModels.Jeux.Tombola.Result
{
    public class PrizeItemViewModel
    {
        public string Name { get; }
        public long Quantity { get; }
        public string NameAndQuantity => $"{Quantity} {Name}";
        /// <summary>
        /// Zero or one winning number shows the name alone; three winning numbers give "Name x3".
        /// </summary>
        public string NameAndQuantityWin => WinningNumbers.Length <= 1 ? Name : $"{Name} x{WinningNumbers.Length}";
        public decimal PriceValue { get; }
        /// <summary>
        /// The price always gets two decimals under fr-FR rules, whatever the device culture, so
        /// 12.5 becomes "12,50" before it goes into the resource template.
        /// </summary>
        public string FormatedPriceValue => string.Format(TextResources.Tombola_JeuxListe_ValeurLot, PriceValue.ToString("0.00", new CultureInfo("fr-FR")));
        public int Rang { get; }
        public bool HadWon { get; }
        public bool HadTake { get; }
        public DateTime LimitDate { get; }
        public string PictureUrl { get; }
        public string BrandUrl { get; }
        public string Description { get; }
        public bool GotDescription => !string.IsNullOrWhiteSpace(Description);
        public string MentionsLegales { get; }
        /// <summary>
        /// Literal backslash-n pairs in the legal text become real line breaks; null or blank text
        /// returns an empty string, so Replace never runs on null.
        /// </summary>
        public string MentionsLegalesParsed
        {
            get
            {
                if (!HasLegal)
                {
                    return string.Empty;
                }
                else
                {
                    return MentionsLegales.Replace("\\n", Environment.NewLine);
                }
            }
        }
        public bool HasLegal => !string.IsNullOrWhiteSpace(MentionsLegales);
        public int TypeRetrait { get; }
        public int[] WinningNumbers { get; }

        public string WinningNumberString
        {
            get
            {
                // A null or empty array gives an empty string; numbers 12 and 40 give "12, 40".
                if (WinningNumbers is null || !WinningNumbers.Any()) return string.Empty;
                return string.Join(", ", WinningNumbers);
            }
        }

        /// <summary>
        /// Only strictly more than one number counts, so a single win is not a multiple win.
        /// </summary>
        public bool IsMultipleWin => WinningNumbers.Length > 1;

        public string WinningNumberDisplay
        {
            get
            {
                if (!HadWon) return TextResources.Tombola_Historique_PasGagne;

                // Whichever template is chosen, the joined number string is passed as both of its
                // first two format arguments.
                return string.Format(IsMultipleWin ? TextResources.Tombola_Resultat_MultipleBulletin : TextResources.Tombola_Resultat_Ticket, WinningNumberString, WinningNumberString);
            }
        }

        public bool HadWonAndNotTake => HadWon && !HadTake;

        public string BannerText
        {
            /* Note: Even if it looks duplicated, display text is specialized for each text */
            get
            {
                // Rang 1, 2 and 3 each get their own text; any other value, including 0, falls to
                // the generic text.
                switch (Rang)
                {
                    case 1:
                        return TextResources.Tombola_Historique_Gagne1erLot;
                    case 2:
                        return TextResources.Tombola_Historique_Gagne2emeLot;
                    case 3:
                        return TextResources.Tombola_Historique_Gagne3emeLot;
                    default:
                        return TextResources.Tombola_Historique_GagneGeneriqueLot;
                }
            }
        }

        public PrizeItemViewModel(string name, long quantity, decimal priceValue, int rang, bool hadWon, bool hadTake, DateTime limitDate, string pictureUrl, string brandUrl,
                       string description, string mentionsLegales, int typeRetrait, int[] winningNumbers)
        {
            Name = name;
            Quantity = quantity;
            PriceValue = priceValue;
            Rang = rang;
            HadWon = hadWon;
            HadTake = hadTake;
            LimitDate = limitDate;
            PictureUrl = pictureUrl;
            BrandUrl = brandUrl;
            Description = description;
            MentionsLegales = mentionsLegales;
            TypeRetrait = typeRetrait;
            WinningNumbers = winningNumbers;
        }

        /// <summary>
        /// Arguments must stay in the constructor's order: neighbouring parameters share types (the
        /// two bools, the URL strings), so a swap would still compile.
        /// </summary>
        public static PrizeItemViewModel MapFromPrize(Prize prize)
        {
            return new PrizeItemViewModel(prize.Name, prize.Quantity, prize.PriceValue, prize.Rang,
                                          prize.HadWon, prize.HadTake, prize.LimitDate,
                                          prize.PictureUrl, prize.BrandUrl,
                                           prize.Description, prize.MentionsLegales, prize.TypeRetrait,
                                          prize.WinningNumbers);
        }
    }
}
