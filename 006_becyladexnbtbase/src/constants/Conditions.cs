namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Comparison held in data byte 0 of a function set that takes a condition
    /// (TTFncSet.Condition). NextCondtion steps from EQUAL up to SMALLEQUAL and wraps, so the
    /// members are consecutive in this order. 0 stays free for "no condition", which
    /// ConditionString shows as an empty text.
    /// </summary>
    public enum Conditions : byte
    {
        EQUAL = 1,
        BIGGER = 2,
        SMALLER = 3,
        BIGEQUAL = 4,
        SMALLEQUAL = 5,
    }
}
