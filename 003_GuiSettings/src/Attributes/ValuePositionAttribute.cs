/*
 * Gives a settings property's index among the ';'-separated fields that the builder reads it from.
 */
using System;

namespace GuiSettings.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ValuePositionAttribute : Attribute
    {
        public ValuePositionAttribute(int position)
        {
            Position = position;
        }

        public int Position { get; set; }
    }
}
