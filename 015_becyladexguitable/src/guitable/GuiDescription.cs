namespace be.cyladex.guitable.guitable
{
    /// <summary>
    /// The screen a GUI is made for: its size in pixels and, for a MAIOR panel, the panel type
    /// (0 for any other screen). The GUI file carries them as "width", "height" and "MAIOR".
    /// </summary>
    public class GuiDescription
    {
        public int mWidth;
        public int mHeight;
        private int mMaiorType;

        public GuiDescription(int width, int height, int maiorType)
        {
            mWidth = width;
            mHeight = height;
            mMaiorType = maiorType;
        }

        public int GetMaiorType()
        {
            return mMaiorType;
        }
    }
}
