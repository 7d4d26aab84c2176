namespace PELDEBEX.Client.Framework
{
    /// <summary>
    /// Handles a module's action or event; data is the sender.
    /// </summary>
    public delegate System.EventArgs ModuleHandler(string action, object data, System.EventArgs e);
}
