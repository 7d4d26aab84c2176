using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Library.ClientLibrary
{
    /// <summary>
    /// Entity helpers.
    /// </summary>
    public static class Entity
    {
        /// <summary>The entity type's name in the chosen language, lower case or plural as asked.</summary>
        public static string GetEntityName(EntityType entityType, bool ifLowerCase, bool ifPlural)
        {
            string name = LanguageService.GetString(entityType + (ifPlural ? "Plural" : ""));
            return ifLowerCase ? name.ToLower() : name;
        }
    }
}
