namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// What choosing a lamp type sets on a power FET dimmer: its curve, its edge (an EdgeType
    /// number) and its minimum dim level, and whether the curve and the edge may still be changed.
    /// </summary>
    public class LampTypeSettings
    {
        public bool IsCurveTypeFixed { get; set; }
        public bool IsEdgeTypeFixed { get; set; }
        public CurveType CurveType { get; set; }
        public int EdgeTypeId { get; set; }

        /// <summary>
        /// In tenths of a volt, as TTDimmer.MinimumDimLevel.
        /// </summary>
        public int MinimumDimLevel { get; set; }
    }
}
