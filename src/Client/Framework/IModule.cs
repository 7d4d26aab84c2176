using System.Windows.Forms;

namespace PELDEBEX.Client.Framework
{
    /// <summary>
    /// A module of the client: it performs named actions and raises and handles named events.
    /// </summary>
    public interface IModule
    {
        string InstanceId { get; set; }

        /// <summary>Performs the action; null when the module has no handler for it.</summary>
        System.EventArgs PerformAction(string action, object sender, System.EventArgs e);

        void AddSupportedEvent(string eventName, ModuleHandler handler, bool ifAsync);

        void RemoveSupportedEvent(string eventName, ModuleHandler handler);

        void RaiseSupportedEvent(string eventName, object sender, System.EventArgs e);

        /// <summary>Shows the module inside the parent, filling it when ifFill.</summary>
        void ShowUI(bool ifFloat, Control parent, bool ifFill);
    }
}
