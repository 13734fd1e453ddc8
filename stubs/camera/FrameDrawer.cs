// Part of the stand-in IP camera (see Program.cs): draws the camera's pictures, a bar that moves
// with each frame and the frame number in large digits, and encodes them as JPEG.
using System.IO;
using StbImageWriteSharp;

namespace Camera
{
    /// <summary>
    /// Draws numbered frames of a fixed size as JPEG images.
    /// </summary>
    public sealed class FrameDrawer
    {
        // 5 x 7 dot shapes of the digits 0-9, one row a string.
        private static readonly string[][] Digits =
        {
            new[] { "01110", "10001", "10011", "10101", "11001", "10001", "01110" },
            new[] { "00100", "01100", "00100", "00100", "00100", "00100", "01110" },
            new[] { "01110", "10001", "00001", "00010", "00100", "01000", "11111" },
            new[] { "11111", "00010", "00100", "00010", "00001", "10001", "01110" },
            new[] { "00010", "00110", "01010", "10010", "11111", "00010", "00010" },
            new[] { "11111", "10000", "11110", "00001", "00001", "10001", "01110" },
            new[] { "00110", "01000", "10000", "11110", "10001", "10001", "01110" },
            new[] { "11111", "00001", "00010", "00100", "01000", "01000", "01000" },
            new[] { "01110", "10001", "10001", "01110", "10001", "10001", "01110" },
            new[] { "01110", "10001", "10001", "01111", "00001", "00010", "01100" },
        };
        private const int DotSize = 6;

        private readonly int mWidth;
        private readonly int mHeight;
        private readonly object mLock = new object();
        private int mFrameNumber;

        public FrameDrawer(int width, int height)
        {
            mWidth = width;
            mHeight = height;
        }

        /// <summary>
        /// The next frame: the counter goes up by one for each frame drawn, whoever asks.
        /// </summary>
        public byte[] NextFrame()
        {
            int number;
            lock (mLock)
                number = ++mFrameNumber;
            return Draw(number);
        }

        private byte[] Draw(int number)
        {
            byte[] rgb = new byte[mWidth * mHeight * 3];
            // Dark blue background with a lighter bar that moves 8 pixels a frame.
            int barX = (number * 8) % mWidth;
            for (int y = 0; y < mHeight; y++)
            {
                for (int x = 0; x < mWidth; x++)
                {
                    bool bar = x >= barX && x < barX + 24;
                    SetPixel(rgb, x, y, bar ? (byte)90 : (byte)20, bar ? (byte)140 : (byte)40, bar ? (byte)220 : (byte)90);
                }
            }
            string text = number.ToString();
            int textWidth = text.Length * 6 * DotSize - DotSize;
            int left = (mWidth - textWidth) / 2;
            int top = (mHeight - 7 * DotSize) / 2;
            for (int i = 0; i < text.Length; i++)
                DrawDigit(rgb, Digits[text[i] - '0'], left + i * 6 * DotSize, top);

            using (var jpeg = new MemoryStream())
            {
                new ImageWriter().WriteJpg(rgb, mWidth, mHeight, ColorComponents.RedGreenBlue, jpeg, 85);
                return jpeg.ToArray();
            }
        }

        private void DrawDigit(byte[] rgb, string[] shape, int left, int top)
        {
            for (int row = 0; row < shape.Length; row++)
            {
                for (int column = 0; column < shape[row].Length; column++)
                {
                    if (shape[row][column] != '1')
                        continue;
                    for (int dy = 0; dy < DotSize; dy++)
                    {
                        for (int dx = 0; dx < DotSize; dx++)
                            SetPixel(rgb, left + column * DotSize + dx, top + row * DotSize + dy, 255, 255, 255);
                    }
                }
            }
        }

        private void SetPixel(byte[] rgb, int x, int y, byte r, byte g, byte b)
        {
            if (x < 0 || y < 0 || x >= mWidth || y >= mHeight)
                return;
            int i = (y * mWidth + x) * 3;
            rgb[i] = r;
            rgb[i + 1] = g;
            rgb[i + 2] = b;
        }
    }
}
