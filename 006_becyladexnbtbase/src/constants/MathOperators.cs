namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Operators of a calculation (TTCalculation keeps and clones a list of them). No code names
    /// an operator, so the enum has no members yet.
    /// </summary>
    public enum MathOperators
    {
    }
}
