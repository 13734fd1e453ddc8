/*
 * Lists the arrow directions a motor can show; XMLReader defaults a MOTOR's end arrows to up and
 * down.
 */
namespace Cyladex.SmartLogic
{
    public enum MotorArrows
    {
        ARROW_NONE,
        ARROW_UP,
        ARROW_DOWN,
        ARROW_LEFT,
        ARROW_RIGHT,
        ARROW_OPEN,
        ARROW_CLOSE,
        ARROW_OPEN_VERTICAL,
        ARROW_CLOSE_VERTICAL,
        ARROW_PLUS,
        ARROW_MINUS,
        ARROW_CLOCK_WISE,
        ARROW_COUNTER_CLOCK_WISE
    };
}
