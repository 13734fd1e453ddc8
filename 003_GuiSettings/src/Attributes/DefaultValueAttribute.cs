/*
 * Holds the value a settings property takes when the parsed input supplies none for it.
 */
using System;

namespace GuiSettings.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DefaultValueAttribute : Attribute
    {
        public DefaultValueAttribute(object defaultValue)
        {
            this.DefaultValue = defaultValue;
        }

        public object DefaultValue { get; set; }
    }
}
