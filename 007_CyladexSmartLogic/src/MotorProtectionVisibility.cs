/*
 * Says whether a motor protection is hidden, or shown as wind or sun.
 */
namespace Cyladex.SmartLogic
{
    public enum MotorProtectionVisibility { PROTECTION_NOT_VISIBLE, PROTECTION_WIND_VISIBLE, PROTECTION_SUN_VISIBLE };
}
