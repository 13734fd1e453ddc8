namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// Checks the DTMF codes a video door phone sends (open door, talk, stop talking).
    /// </summary>
    public static class DtmfChecker
    {
        private const string DTMF_CHARACTERS = "0123456789*#ABCDabcd";

        /// <summary>
        /// True when every character is a DTMF tone: 0-9, *, # or A-D (either case). An empty
        /// text passes (no code); null does not.
        /// </summary>
        public static bool CheckDtmfText(string text)
        {
            if (text == null)
                return false;
            foreach (char c in text)
            {
                if (DTMF_CHARACTERS.IndexOf(c) < 0)
                    return false;
            }
            return true;
        }
    }
}
