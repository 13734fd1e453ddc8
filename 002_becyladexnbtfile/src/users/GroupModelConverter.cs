using System;
using System.ComponentModel;
using System.Globalization;

namespace be.cyladex.nbtfile.users
{
    /// <summary>
    /// Turns the text of a group cell of the users grid back into a group entry: Mono's grid
    /// parses a combo cell's text through the converter of its value's type, not through the
    /// combo's items. The entry made has only the name; UserModel.Group takes it as the group of
    /// that name.
    /// </summary>
    public class GroupModelConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string name = value as string;
            return name != null ? new GroupModel(name) : base.ConvertFrom(context, culture, value);
        }
    }
}
