using System.Collections.Generic;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// The catalogue of lamp kinds a power FET dimmer can drive, in the order they are offered.
    /// Ids count from 1 (0 is a dimmer without lamp type). Choosing one gives the dimmer its
    /// settings: curve, edge and minimum dim level; a transformer needs one edge, so its edge is
    /// fixed. The incandescent lamp is the default.
    /// </summary>
    public class LampTypeService
    {
        private const string RESOURCE_LOCATION = "be.cyladex.resources.Resources.ProsoftNames";

        private readonly List<LampType> mLampTypes;

        /// <summary>
        /// The lamp type settings take their curves from curveTypeService, so they are the same
        /// objects the curve list offers.
        /// </summary>
        public LampTypeService(CurveTypeService curveTypeService)
        {
            mLampTypes = new List<LampType>
            {
                CreateLampType(1, "Incandescent / halogen", true, "LAMPTYPE_INCANDESCENT",
                    curveTypeService.GetCurveType(CurveTypeService.LINEAR), EdgeType.EdgeLeading, false),
                CreateLampType(2, "Dimmable LED", false, "LAMPTYPE_LED",
                    curveTypeService.GetCurveType(CurveTypeService.LOGARITHMIC), EdgeType.EdgeTrailing, false),
                CreateLampType(3, "Electronic transformer", false, "LAMPTYPE_ELECTRONIC_TRANSFORMER",
                    curveTypeService.GetCurveType(CurveTypeService.LINEAR), EdgeType.EdgeTrailing, true),
                CreateLampType(4, "Wound transformer", false, "LAMPTYPE_WOUND_TRANSFORMER",
                    curveTypeService.GetCurveType(CurveTypeService.LINEAR), EdgeType.EdgeLeading, true),
            };
        }

        public IEnumerable<LampType> GetLampTypes()
        {
            return mLampTypes.AsReadOnly();
        }

        private static LampType CreateLampType(int id, string description, bool isDefault, string translationId,
            CurveType curveType, EdgeType edgeType, bool isEdgeTypeFixed)
        {
            return new LampType
            {
                Id = id,
                Description = description,
                IsDefault = isDefault,
                ResourceLocation = RESOURCE_LOCATION,
                TranslationId = translationId,
                LampTypeSettings = new LampTypeSettings
                {
                    CurveType = curveType,
                    IsCurveTypeFixed = false,
                    EdgeTypeId = (int)edgeType,
                    IsEdgeTypeFixed = isEdgeTypeFixed,
                    MinimumDimLevel = 0
                }
            };
        }
    }
}
