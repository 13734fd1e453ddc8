using be.cyladex.irtable.irtable;

namespace be.cyladex.irtable.Extensions
{
    public static class DedicatedDriverEx
    {
        /// <summary>
        /// True for a driver whose interfaces share one account: the Denon HEOS account and room
        /// ("room:user:password" in the interface's UUID) may be copied from another interface of
        /// the same driver.
        /// </summary>
        public static bool AllowedCopyUUIDOfOthers(this DedicatedDriver driver)
        {
            return driver == DedicatedDriver.DENON_HEOS;
        }
    }
}
