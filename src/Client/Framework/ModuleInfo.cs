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

        public ModuleInfo(Type type)
        {
            Type = type;
        }

        public Type Type { get; }

        /// <summary>The instance that Actions.PerformAction reaches; created on first use.</summary>
        public IModule PrimaryModule => m_primaryModule ?? (m_primaryModule = (IModule) Activator.CreateInstance(Type));

        /// <summary>A new instance of the module for the owner; with ifPrimary it becomes the PrimaryModule.</summary>
        public IModule CreateModule(Control owner, bool ifPrimary = false)
        {
            IModule module = (IModule) Activator.CreateInstance(Type);
            if (ifPrimary)
            {
                m_primaryModule = module;
            }
            return module;
        }
    }
}
