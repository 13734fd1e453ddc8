/*
 * Tags a settings property with a version string, kept unchanged in SupportedFromVersion, naming
 * the version it is supported from.
 */
using System;

namespace GuiSettings.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class FromVersionAttribute : Attribute
    {
        public FromVersionAttribute(string supportedFromVersion)
        {
            this.SupportedFromVersion = supportedFromVersion;
        }

        public string SupportedFromVersion { get; set; }
    }
}
