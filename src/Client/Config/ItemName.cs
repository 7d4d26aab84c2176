using PELDEBEX.Client.Language;

namespace PELDEBEX.Client.Config
{
    /// <summary>Names of the item types, in the chosen language.</summary>
    public static class ItemName
    {
        public static string Appointment => LanguageService.GetString("Appointment");

        public static string AppointmentPlural => LanguageService.GetString("AppointmentPlural");
    }
}
