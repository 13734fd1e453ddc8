using System;

namespace be.cyladex.nbtbase.Attributes
{
    /// <summary>
    /// Names the translated text of an enum field: the resources (base name) and the key in them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ResourceLocationAttribute : Attribute
    {
        public string ResourceBaseName { get; }
        public string ResourcePropertyName { get; }

        public ResourceLocationAttribute(string resourceBaseName, string resourcePropertyName)
        {
            ResourceBaseName = resourceBaseName;
            ResourcePropertyName = resourcePropertyName;
        }
    }
}
