using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Bill.Utils.Helpers
{
    public static class EnumHelper
    {
        /// <summary>
        /// Permet de récupérer le texte associé à l'enum (uniquement dans le
        /// cas où il s'agit d'un enum avec des objets).
        /// </summary>
        /// <param name="value">L'enum contenant la description.</param>
        /// <returns>Le texte associé à l'enum (null par défaut).</returns>
        public static string GetDescription(Enum value)
        {
            // Looks the member up by name. A combined flags value or an undefined number has no
            // single member name, so null is returned.
            var member = value.GetType().GetMember(value.ToString()).FirstOrDefault();
            if (member == null)
            {
                return null;
            }

            var descriptionAttribute = member.GetCustomAttribute<DescriptionAttribute>();

            return descriptionAttribute?.Description;
        }
    }
}
