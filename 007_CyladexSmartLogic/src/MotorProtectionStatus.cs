/*
 * Internal set of five motor protection states, from not applicable to off.
 */
namespace Cyladex.SmartLogic
{
internal enum MotorProtectionStatus { PROTECTION_NOT_APPLICABLE, PROTECTION_ON_ACTIVE, PROTECTION_ON_PASSIVE, PROTECTION_OVERRULE, PROTECTION_OFF };

}
