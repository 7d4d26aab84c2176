/*
 * Makes a WinForms UserControl act as a module. Action and event registration, raising and
 * performing are all passed to a private ModuleCore that each control owns. ShowUI places the
 * control in a parent, either filling it or undocked. Subclasses override RegisterHandlers to add
 * their actions and events, and override DisposeModule for their own cleanup.
 */
using System.Windows.Forms;

namespace PELDEBEX.Client.Framework.Base
{
    /// <summary>
    /// A module that is a control. Its own constructor registers its handlers; DisposeModule is called
    /// when it is disposed.
    /// </summary>
    public class BaseUserControl : UserControl, IModule
    {
        private readonly ModuleCore m_core = new ModuleCore();

        public string InstanceId { get; set; }

        public System.EventArgs PerformAction(string action, object sender, System.EventArgs e)
        {
            return m_core.PerformAction(action, sender, e);
        }

        public void AddSupportedAction(string action, ModuleHandler handler, bool ifAsync)
        {
            m_core.AddSupportedAction(action, handler, ifAsync);
        }

        public void AddSupportedEvent(string eventName, ModuleHandler handler, bool ifAsync)
        {
            m_core.AddSupportedEvent(eventName, handler, ifAsync);
        }

        public void RemoveSupportedEvent(string eventName, ModuleHandler handler)
        {
            m_core.RemoveSupportedEvent(eventName, handler);
        }

        public void RaiseSupportedEvent(string eventName, object sender, System.EventArgs e)
        {
            m_core.RaiseSupportedEvent(eventName, sender, e);
        }

        public void ShowUI(bool ifFloat, Control parent, bool ifFill)
        {
            // Anything but fill leaves the control undocked at its own size and place.
            Dock = ifFill ? DockStyle.Fill : DockStyle.None;
            parent.Controls.Add(this);
        }

        public virtual void RegisterHandlers()
        {
        }

        protected virtual void DisposeModule()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // DisposeModule runs only on an explicit dispose, not from a finalizer, and before the
            // base class disposes the child controls.
            if (disposing)
            {
                DisposeModule();
            }
            base.Dispose(disposing);
        }
    }
}
