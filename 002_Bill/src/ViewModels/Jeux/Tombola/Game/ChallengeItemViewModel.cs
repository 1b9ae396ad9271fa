/*
 * Wraps one challenge as an immutable display item. The mapper copies the model's six fields once,
 * and every other member is derived from the completed counter. A count of 1 or more lights the
 * star, but only 2 or more switches the head and body cells to their active backgrounds, so a
 * challenge done exactly once shows a full star over inactive cells.
 */
using Bill.Business.Models.Jeux;

namespace Bill.ViewModels.Jeux.Tombola.Game
{
    public class ChallengeItemViewModel
    {
        public int Id { get; }

        public string Title { get; }

        public string SubTitle { get; }

        public string Description { get; }

        public int CompteurRealises { get; }

        public int CompteurMax { get; }

        /// <summary>
        /// Shows only the completed count; CompteurMax plays no part in this text.
        /// </summary>
        public string DescriptionCount =>  CompteurRealises.ToString();

        public bool IsDone => CompteurRealises > 0;

        public bool IsMultipleSuccess => CompteurRealises > 1;

        /// <summary>
        /// ChallengeItemViewModel.
        /// </summary>
        /// <param name="id">id.</param>
        /// <param name="title">title.</param>
        /// <param name="subTitle">subTitle.</param>
        /// <param name="description">description.</param>
        /// <param name="compteurRealises">compteurRealises.</param>
        /// <param name="compteurMax">compteurMax.</param>
        public ChallengeItemViewModel(
                int id,
                string title,
                string subTitle,
                string description,
                int compteurRealises,
                int compteurMax)
        {
            Id = id;
            Title = title;
            SubTitle = subTitle;
            Description = description;
            CompteurRealises = compteurRealises;
            CompteurMax = compteurMax;
        }

        /// <summary>
        /// Returns a name string rather than an image: a count of 0 gives the empty star name, and
        /// 1 gives the full one.
        /// </summary>
        public string StarImage => IsDone ? "tombola_etoile_pleine" : "tombola_etoile_vide";

        public string HeadCellBackground => IsMultipleSuccess ? "tombola_defi_teteActif" : "tombola_defi_tetDesactive";

        public string BodyCellBackground => IsMultipleSuccess ? "tombola_defi_corpsActif" : "tombola_defi_corpDesactive";

        /// <summary>
        /// Copies the fields as they are; a null challenge throws on the first field read.
        /// </summary>
        public static ChallengeItemViewModel MapFromChallenge(Challenge challenge)
        {
            return new ChallengeItemViewModel(
                    challenge.Id,
                    challenge.Title,
                    challenge.SubTitle,
                    challenge.Description,
                    challenge.CompteurRealises,
                    challenge.CompteurMax);
        }
    }
}
