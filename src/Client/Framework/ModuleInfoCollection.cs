/*
 * Builds a name-to-ModuleInfo map once, on the first InstanceOf call, by scanning every type in
 * the executing assembly for ModuleAttribute.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PELDEBEX.Client.Framework.Attributes;

namespace PELDEBEX.Client.Framework
{
    /// <summary>
    /// Every module of the client, found by its [Module] attributes, by name.
    /// </summary>
    public class ModuleInfoCollection
    {
        private static ModuleInfoCollection s_instance;
        private readonly Dictionary<string, ModuleInfo> m_modules = new Dictionary<string, ModuleInfo>();

        private ModuleInfoCollection()
        {
            foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
            {
                foreach (ModuleAttribute attribute in type.GetCustomAttributes<ModuleAttribute>())
                {
                    // A type with several attributes is reachable under each name; when two types
                    // claim one name, the type scanned later replaces the earlier one.
                    m_modules[attribute.Name] = new ModuleInfo(type);
                }
            }
        }

        /// <summary>The client's event hub.</summary>
        public static ModuleCore DefaultModule { get; } = new ModuleCore();

        /// <summary>
        /// An unregistered name throws KeyNotFoundException from the dictionary.
        /// </summary>
        public ModuleInfo this[string name] => m_modules[name];

        public static ModuleInfoCollection InstanceOf()
        {
            return s_instance ?? (s_instance = new ModuleInfoCollection());
        }
    }
}
