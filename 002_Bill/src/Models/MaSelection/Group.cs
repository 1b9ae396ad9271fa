/*
 * Observable list of sub-groups under one displayed heading, with a key built from the first
 * article's type.
 */
using System.Collections.ObjectModel;

namespace Bill.Business.Models.MaSelection
{
    public class Group : ObservableCollection<SousGroupBase>
    {
        public string Categorie { get; set; } // Chapeau affiché
        public string Key { get; set; }

        public Group(string key, string libelleGroupCle)
        {
            this.Categorie = libelleGroupCle;
            this.Key = key;
        }

        /// <summary>
        /// Any other article type gets null. Example: Order1 3 and LibelleGroupCle "Fruits" give
        /// "3_Fruits", while every ArticlePhare gets "99_" before its label.
        /// </summary>
        internal static string GetGroupKey(MaSelectionArticleBase article)
        {
            if (article is ArticlePromo p)
            {
                return $"{p.Order1}_{p.LibelleGroupCle}";
            }
            else if (article is ArticlePhare p2)
            {
                return $"99_{p2.LibelleGroupCle}"; // No order, le groupe phare est toujours en dernier
            }
            return null;
        }
    }
}
