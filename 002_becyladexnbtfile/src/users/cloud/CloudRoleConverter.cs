using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace be.cyladex.nbtfile.users.cloud
{
    /// <summary>
    /// Turns the text of a cloud role cell of the users grid back into its role (Mono's grid
    /// parses a combo cell's text through the converter of its value's type, not through the
    /// combo's items): the role with that DisplayName, None when there is none.
    /// </summary>
    public class CloudRoleConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string name = value as string;
            if (name == null)
                return base.ConvertFrom(context, culture, value);
            return CloudRoleBase.GetAll().FirstOrDefault(r => r.DisplayName == name) ?? CloudRoleBase.None;
        }
    }
}
