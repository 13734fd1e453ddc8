/*
 * Shows how ResourceCmbObjectT gets its text through TranslationResourceService. A resource
 * location and translation id pick the shown text, and an optional prefix goes before it with a
 * space. An id missing from the resources falls back to the item's own name.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.interfaces;
using Xunit;

namespace Tests.Nbtbase
{
    public class TranslationResourceServiceTests
    {
        /// <summary>
        /// Minimal IResourceItem, so each case supplies its own resource location and translation
        /// id.
        /// </summary>
        private class Item : IResourceItem
        {
            public string ResourceLocation { get; set; }
            public string TranslationId { get; set; }
        }

        [Fact]
        public void AComboItemShowsItsTranslationOrElseItsName()
        {
            var service = new TranslationResourceService();
            var known = new Item { ResourceLocation = "be.cyladex.resources.Resources.ProsoftNames", TranslationId = "UP" };
            var unknown = new Item { ResourceLocation = "be.cyladex.resources.Resources.ProsoftNames", TranslationId = "NO_SUCH_KEY" };

            Assert.Equal("Up", new ResourceCmbObjectT<Item>(1, "up", known, service).ToString());
            Assert.Equal("Dir Up", new ResourceCmbObjectT<Item>(1, "up", known, service, "Dir").ToString());
            Assert.Equal("up", new ResourceCmbObjectT<Item>(1, "up", unknown, service).ToString());
        }
    }
}
