namespace PELDEBEX.Client.Framework
{
    /// <summary>
    /// Performs actions on modules by name.
    /// </summary>
    public static class Actions
    {
        /// <summary>Performs the action on the module's PrimaryModule.</summary>
        public static System.EventArgs PerformAction(string module, string action, object sender, System.EventArgs e)
        {
            return ModuleInfoCollection.InstanceOf()[module].PrimaryModule.PerformAction(action, sender, e);
        }
    }
}
