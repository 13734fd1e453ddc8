using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace be.cyladex.nbtfile.classes
{
    /// <summary>
    /// Binds the types of a card file, also one written by an older program version (card file
    /// versions 16, 17 and 27), to the types of this one: the card types first, the card container
    /// (ClsCards), the old card (NBTTABLE.Card) and a list of them, then every other type as the
    /// old project files are bound (the old namespaces and assemblies, nbtLezer.VersionBinder),
    /// which refuses a type that a project does not hold.
    /// </summary>
    public sealed class Vers0ToVers1Bind : SerializationBinder
    {
        private readonly SerializationBinder mProjectBinder = new NBTTABLE.nbtLezer.VersionBinder();

        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName.Contains("ClsCards"))
                return typeof(ClsCards);
            if (typeName.Contains("System.Collections.Generic.List") && typeName.Contains(".Card,"))
                return typeof(List<NBTTABLE.Card>);
            if (typeName.EndsWith(".Card"))
                return typeof(NBTTABLE.Card);
            return mProjectBinder.BindToType(assemblyName, typeName);
        }
    }
}
