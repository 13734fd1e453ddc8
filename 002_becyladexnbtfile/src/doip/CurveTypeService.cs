using System.Collections.Generic;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// The catalogue of dimming curves a power FET dimmer can follow. Ids count from 1 (a dimmer
    /// without a curve writes 0 as curve id); Value is the curve number the dimmer gets. Each id
    /// has the picture "curvetype" + id. The curve types are made once and shared with the lamp
    /// type settings.
    /// </summary>
    public class CurveTypeService
    {
        private const string RESOURCE_LOCATION = "be.cyladex.resources.Resources.ProsoftNames";

        internal const int LINEAR = 1;
        internal const int LOGARITHMIC = 2;
        internal const int QUADRATIC = 3;

        private readonly List<CurveType> mCurveTypes = new List<CurveType>
        {
            new CurveType { Id = LINEAR, Value = 1, Description = "Linear", Order = 1, ResourceLocation = RESOURCE_LOCATION, TranslationId = "CURVETYPE_LINEAR" },
            new CurveType { Id = LOGARITHMIC, Value = 2, Description = "Logarithmic", Order = 2, ResourceLocation = RESOURCE_LOCATION, TranslationId = "CURVETYPE_LOGARITHMIC" },
            new CurveType { Id = QUADRATIC, Value = 3, Description = "Quadratic", Order = 3, ResourceLocation = RESOURCE_LOCATION, TranslationId = "CURVETYPE_QUADRATIC" },
        };

        public IEnumerable<CurveType> GetCurveTypes()
        {
            return mCurveTypes.AsReadOnly();
        }

        /// <summary>
        /// The curve type with the id; null for an id the catalogue does not know.
        /// </summary>
        internal CurveType GetCurveType(int id)
        {
            return mCurveTypes.Find(x => x.Id == id);
        }
    }
}
