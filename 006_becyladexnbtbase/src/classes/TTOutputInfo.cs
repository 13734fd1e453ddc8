/*
 * Declares a field-less class whose Clone returns a new instance.
 */
namespace be.cyladex.nbtbase.classes {
    public class TTOutputInfo {
        public TTOutputInfo Clone() {
            // The class has no fields, so a bare new instance copies everything.
            TTOutputInfo re = new TTOutputInfo();
            return re;
        }
    }
}
