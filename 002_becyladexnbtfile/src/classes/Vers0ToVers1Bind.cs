using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace be.cyladex.nbtfile.classes
{
    /// <summary>
    /// Binds the types of a card file written by an older program version (card file versions
    /// 16, 17 and 27) to the types of this one: first as the old project files are bound (the
    /// old namespaces and assemblies, nbtLezer.VersionBinder), then the card types that binder
    /// does not know: the card container (ClsCards), the old card (NBTTABLE.Card) and a list of
    /// them.
    /// </summary>
    public sealed class Vers0ToVers1Bind : SerializationBinder
    {
        private readonly SerializationBinder mProjectBinder = new NBTTABLE.nbtLezer.VersionBinder();

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = mProjectBinder.BindToType(assemblyName, typeName);
            if (type != null)
                return type;
            if (typeName.Contains("ClsCards"))
                return typeof(ClsCards);
            if (typeName.Contains("System.Collections.Generic.List") && typeName.Contains(".Card,"))
                return typeof(List<NBTTABLE.Card>);
            if (typeName.EndsWith(".Card"))
                return typeof(NBTTABLE.Card);
            return null;
        }
    }
}
