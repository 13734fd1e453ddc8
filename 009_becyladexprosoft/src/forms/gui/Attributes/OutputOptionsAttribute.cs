using System;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.prosoft.forms.gui.Attributes
{
    /// <summary>
    /// Marks an options panel (a TTInterfaceScreenPart) with the output type it edits. A default
    /// panel serves that output type on any interface; another one serves it only on the
    /// interface type it names, in place of the default one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class OutputOptionsAttribute : Attribute
    {
        public OutputOptionsAttribute(Type outputType, bool isDefault)
        {
            OutputType = outputType;
            IsDefault = isDefault;
        }

        public OutputOptionsAttribute(Type outputType, bool isDefault, Interfaces interfaceType)
            : this(outputType, isDefault)
        {
            InterfaceType = interfaceType;
            HasInterfaceType = true;
        }

        public Type OutputType { get; private set; }

        public bool IsDefault { get; private set; }

        public Interfaces InterfaceType { get; private set; }

        public bool HasInterfaceType { get; private set; }
    }
}
