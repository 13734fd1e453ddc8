namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Arrow of a motor end position. TTMotorBase writes it as a number into the GUI file
    /// ("zeroArrow", "hundredArrow") and into a nibble of the screen option, and the runtime reads
    /// that number as its MotorArrows, so the two lists keep the same order.
    /// </summary>
    public enum Arrows
    {
        ARROW_NONE = 0,
        ARROW_UP = 1,
        ARROW_DOWN = 2,
        ARROW_LEFT = 3,
        ARROW_RIGHT = 4,
        ARROW_OPEN = 5,
        ARROW_CLOSE = 6,
        ARROW_OPEN_VERTICAL = 7,
        ARROW_CLOSE_VERTICAL = 8,
        ARROW_PLUS = 9,
        ARROW_MINUS = 10,
        ARROW_CLOCK_WISE = 11,
        ARROW_COUNTER_CLOCK_WISE = 12,
    }
}
