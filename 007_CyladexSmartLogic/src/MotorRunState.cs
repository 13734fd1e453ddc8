/*
 * The three run states a motor can be in: off, active or passive.
 */
namespace Cyladex.SmartLogic
{
    public enum MotorRunState { RUN_STATE_OFF, RUN_STATE_ACTIVE, RUN_STATE_PASSIVE };
}
