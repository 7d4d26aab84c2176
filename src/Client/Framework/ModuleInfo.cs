using System;
using System.Windows.Forms;

namespace PELDEBEX.Client.Framework
{
    /// <summary>
    /// A module class registered by its [Module] attribute.
    /// </summary>
    public class ModuleInfo
    {
        private IModule m_primaryModule;

        public ModuleInfo(Type type, bool allowMultipleInstances)
        {
            Type = type;
            AllowMultipleInstances = allowMultipleInstances;
        }

        public Type Type { get; }

        public bool AllowMultipleInstances { get; }

        /// <summary>The instance that Actions.PerformAction reaches; created on first use.</summary>
        public IModule PrimaryModule => m_primaryModule ?? (m_primaryModule = (IModule) Activator.CreateInstance(Type));

        /// <summary>
        /// A new instance of the module (the primary one when only one is allowed); with ifPrimary it becomes
        /// the PrimaryModule. The owner is the control that uses it.
        /// </summary>
        public IModule CreateModule(Control owner, bool ifPrimary = false)
        {
            if (!AllowMultipleInstances)
            {
                return PrimaryModule;
            }
            IModule module = (IModule) Activator.CreateInstance(Type);
            if (ifPrimary)
            {
                m_primaryModule = module;
            }
            return module;
        }
    }
}
