namespace be.cyladex.nbtfile.interfaces
{
    /// <summary>
    /// A screen control linked to the control of another device: a colour-temperature dimmer's
    /// item under the RGB dimmer that drives the same outputs. The GUI writes the link as
    /// "parentItemID" (only when above 0).
    /// </summary>
    public interface IParentItem
    {
        /// <summary>The hash code of the parent device; 0 when the item has no parent.</summary>
        int ParentDeviceID { get; set; }
    }
}
