using System.Text;

namespace Bill.Utils.Helpers
{
    /// <summary>
    /// Classe permettant de faciliter des tâches récurrentes en lien avec les chaines de caractères.
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// Génère une chaine de * séparée par des espaces
        /// </summary>
        /// <param name="numberChars">Le nombre d'étoile maximal que vous souhaitez</param>
        /// <returns>La chaine générée</returns>
        public static string GetSecuredString(int numberChars)
        {
            // Every star is followed by a space, so the result has length 2 × numberChars and ends
            // with a space. For example, 3 gives "* * * ". Zero or a negative count gives an empty
            // string.
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < numberChars; i++)
            {
                builder.Append('*');
                builder.Append(' ');
            }

            return builder.ToString();
        }

        /// <summary>
        /// Génère une chaine de * séparée par des espaces, avec la dernière lettre visible pour le saisie en clair.
        /// </summary>
        /// <param name="numberChars">Le nombre d'étoile maximal que vous souhaitez</param>
        /// <param name="latestChar">La lettre dernière lettre saisie</param>
        /// <returns>La chaine générée</returns>
        public static string GetSecuredStringAndExcludeLatestChar(int numberChars, char latestChar)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < numberChars; i++)
            {
                builder.Append('*');
                builder.Append(' ');
            }

            // The visible character follows the trailing space. For example, (2, 'a') gives "* *
            // a".
            builder.Append(latestChar);
            return builder.ToString();
        }
    }
}
