using System;

namespace PELDEBEX.Client.Framework.Attributes
{
    /// <summary>
    /// Registers a class as a module under a name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ModuleAttribute : Attribute
    {
        public ModuleAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool AllowMultipleInstances { get; set; }
    }
}
