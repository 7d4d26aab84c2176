using PELDEBEX.Client.Language;

namespace PELDEBEX.Client.Config
{
    /// <summary>Names of the entity fields, in the chosen language.</summary>
    public static class EntityName
    {
        public static string Category => LanguageService.GetString("Category");
    }
}
