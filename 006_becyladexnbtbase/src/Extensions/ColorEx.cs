using System;
using System.Drawing;

namespace be.cyladex.nbtbase.Extensions
{
    public static class ColorEx
    {
        /// <summary>
        /// Returns the grey of the same luminance (0.299 R + 0.587 G + 0.114 B), keeping the alpha.
        /// </summary>
        public static Color GetGrayScaleColor(this Color color)
        {
            int luminance = (int)Math.Round(0.299 * color.R + 0.587 * color.G + 0.114 * color.B);
            if (luminance > 255) luminance = 255;
            return Color.FromArgb(color.A, luminance, luminance, luminance);
        }
    }
}
