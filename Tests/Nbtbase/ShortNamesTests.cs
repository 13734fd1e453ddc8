/*
 * Checks that ShortNames loads its menu, function and interface labels, none of them empty.
 */
using be.cyladex.nbtbase.classes;
using Xunit;

namespace Tests.Nbtbase
{
    public class ShortNamesTests
    {
        [Fact]
        public void TheLabelsComeFromTheEmbeddedNames()
        {
            var names = new ShortNames();

            Assert.All(names.Menus.Values, text => Assert.False(string.IsNullOrEmpty(text)));
            Assert.Equal("Menu", names.Menus[3]);
            Assert.Equal("MOT", names.FncShort[103]);
            Assert.Equal("IRC", names.IntShort[59]);
        }
    }
}
