using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// Input interface kinds by their input type, for comparison with Interface.Kind.
    /// </summary>
    public static class InputType
    {
        /// <summary>
        /// The DALI 2.0 interface, whose slave type list holds the interface type definitions
        /// chosen at creation.
        /// </summary>
        public const Interfaces DALI = Interfaces.DALI_2_0;
    }
}
