using be.cyladex.nbtbase.Attributes;

namespace be.cyladex.prosoft.Classes.cloud
{
    /// <summary>
    /// Why the cloud service can or cannot be reached (CloudAvailabilityService.Reason); the text
    /// of each is shown on the offline control.
    /// </summary>
    public enum CloudAvailabilityReasons
    {
        [ResourceLocation("be.cyladex.resources.Resources.MainForm", "CloudAvailable")]
        Available = 0,
        [ResourceLocation("be.cyladex.resources.Resources.MainForm", "CloudNotConfigured")]
        NotConfigured = 1,
        [ResourceLocation("be.cyladex.resources.Resources.MainForm", "CloudUnreachable")]
        Unreachable = 2,
        [ResourceLocation("be.cyladex.resources.Resources.MainForm", "CloudServiceError")]
        ServiceError = 3
    }
}
