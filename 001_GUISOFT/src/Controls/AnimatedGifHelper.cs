using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using be.cyladex.logger;

namespace GUISOFT.Controls
{
    /// <summary>
    /// Turns an image file into the frame brushes, frame times and loop count that UcAnimatedGif
    /// plays. An animated GIF gives one brush per frame with its delay in hundredths of a second;
    /// any other image, or a GIF with one frame, gives one brush and a null time list, which
    /// UcAnimatedGif shows as a still image. A missing or unreadable file gives a list holding
    /// one null brush, so the control keeps its own size and shows nothing.
    /// </summary>
    public static class AnimatedGifHelper
    {
        /// <summary>
        /// Scales every frame to w x h and returns the image's own size in imgWidth and
        /// imgHeight, so that overlays can be scaled by the same factors. For a missing file the
        /// own size is w x h.
        /// </summary>
        public static void GetImages(String file, out List<ImageBrush> imgs, out List<Int32> times, out Int32 loopCount, Int32 w, Int32 h, out Int32 imgWidth, out Int32 imgHeight)
        {
            List<BitmapSource> frames;
            if (!ReadFrames(file, out frames, out times, out loopCount, out imgWidth, out imgHeight))
            {
                imgs = new List<ImageBrush> { null };
                imgWidth = w;
                imgHeight = h;
                return;
            }
            imgs = ToBrushes(frames, (double)w / imgWidth, (double)h / imgHeight);
        }

        /// <summary>
        /// Scales every frame by scaleX and scaleY of the image's own size.
        /// </summary>
        public static void GetImages(String file, out List<ImageBrush> imgs, out List<Int32> times, out Int32 loopCount, double scaleX, double scaleY)
        {
            List<BitmapSource> frames;
            int width;
            int height;
            if (!ReadFrames(file, out frames, out times, out loopCount, out width, out height))
            {
                imgs = new List<ImageBrush> { null };
                return;
            }
            imgs = ToBrushes(frames, scaleX, scaleY);
        }

        /// <summary>
        /// Reads the frames at the image's own size. GIF frames can cover only part of the image
        /// and say what happens to their area afterwards (the disposal method), so each frame is
        /// drawn over what the earlier frames left. Returns false when the file cannot be read.
        /// </summary>
        private static bool ReadFrames(String file, out List<BitmapSource> frames, out List<Int32> times, out Int32 loopCount, out int width, out int height)
        {
            frames = new List<BitmapSource>();
            times = null;
            loopCount = 0;
            width = 0;
            height = 0;
            if (String.IsNullOrEmpty(file) || !File.Exists(file))
                return false;
            try
            {
                BitmapDecoder decoder;
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    decoder = BitmapDecoder.Create(fs, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                }

                if (!(decoder is GifBitmapDecoder) || decoder.Frames.Count < 2)
                {
                    BitmapSource still = decoder.Frames[0];
                    width = still.PixelWidth;
                    height = still.PixelHeight;
                    frames.Add(still);
                    return true;
                }

                // The logical screen of the GIF; frames are placed on it.
                width = GetNumber(decoder.Metadata, "/logscrdesc/Width", decoder.Frames[0].PixelWidth);
                height = GetNumber(decoder.Metadata, "/logscrdesc/Height", decoder.Frames[0].PixelHeight);
                loopCount = GetLoopCount(decoder.Metadata);
                times = new List<Int32>();

                Rect full = new Rect(0, 0, width, height);
                // What the next frame is drawn over.
                BitmapSource background = null;
                foreach (BitmapFrame frame in decoder.Frames)
                {
                    BitmapMetadata md = frame.Metadata as BitmapMetadata;
                    Rect area = new Rect(GetNumber(md, "/imgdesc/Left", 0), GetNumber(md, "/imgdesc/Top", 0), frame.PixelWidth, frame.PixelHeight);
                    int delay = GetNumber(md, "/grctlext/Delay", 10);
                    int disposal = GetNumber(md, "/grctlext/Disposal", 0);

                    DrawingVisual visual = new DrawingVisual();
                    using (DrawingContext dc = visual.RenderOpen())
                    {
                        if (background != null)
                            dc.DrawImage(background, full);
                        dc.DrawImage(frame, area);
                    }
                    BitmapSource composed = Render(visual, width, height);
                    frames.Add(composed);
                    // A delay of 0 would make the animation thread spin; it is played as 1/10 s.
                    times.Add(delay == 0 ? 10 : delay);

                    switch (disposal)
                    {
                        case 2:
                            // Restore to background: the frame's area becomes transparent again.
                            DrawingVisual cleared = new DrawingVisual();
                            using (DrawingContext dc = cleared.RenderOpen())
                            {
                                if (background != null)
                                {
                                    dc.PushClip(new CombinedGeometry(GeometryCombineMode.Exclude, new RectangleGeometry(full), new RectangleGeometry(area)));
                                    dc.DrawImage(background, full);
                                    dc.Pop();
                                }
                            }
                            background = Render(cleared, width, height);
                            break;
                        case 3:
                            // Restore to previous: the next frame is drawn over what was there
                            // before this one.
                            break;
                        default:
                            background = composed;
                            break;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                TTLogger.Log("Exception reading image " + file + ": " + e.Message);
                frames = new List<BitmapSource>();
                times = null;
                loopCount = 0;
                return false;
            }
        }

        /// <summary>
        /// The NETSCAPE2.0 application extension holds the loop count in bytes 2 and 3 of its
        /// data (after the sub-block size 3 and the id 1), low byte first; 0 means forever. A GIF
        /// without it plays once.
        /// </summary>
        private static int GetLoopCount(BitmapMetadata md)
        {
            try
            {
                byte[] app = GetQuery(md, "/appext/Application") as byte[];
                byte[] data = GetQuery(md, "/appext/Data") as byte[];
                if (app != null && data != null && data.Length >= 4 &&
                    System.Text.Encoding.ASCII.GetString(app) == "NETSCAPE2.0")
                    return data[2] | (data[3] << 8);
            }
            catch (Exception) { }
            return 1;
        }

        private static object GetQuery(BitmapMetadata md, String query)
        {
            if (md == null || !md.ContainsQuery(query))
                return null;
            return md.GetQuery(query);
        }

        private static int GetNumber(BitmapMetadata md, String query, int defaultValue)
        {
            try
            {
                object value = GetQuery(md, query);
                if (value != null)
                    return Convert.ToInt32(value);
            }
            catch (Exception) { }
            return defaultValue;
        }

        private static BitmapSource Render(Visual visual, int width, int height)
        {
            RenderTargetBitmap bitmap = new RenderTargetBitmap(Math.Max(1, width), Math.Max(1, height), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            bitmap.Freeze();
            return bitmap;
        }

        /// <summary>
        /// Draws each frame at its scaled size, at 96 dpi so that the brush's image size in
        /// device-independent units equals that size in pixels.
        /// </summary>
        private static List<ImageBrush> ToBrushes(List<BitmapSource> frames, double scaleX, double scaleY)
        {
            List<ImageBrush> brushes = new List<ImageBrush>();
            foreach (BitmapSource frame in frames)
            {
                int width = (int)Math.Round(frame.PixelWidth * scaleX);
                int height = (int)Math.Round(frame.PixelHeight * scaleY);
                DrawingVisual visual = new DrawingVisual();
                using (DrawingContext dc = visual.RenderOpen())
                {
                    dc.DrawImage(frame, new Rect(0, 0, Math.Max(1, width), Math.Max(1, height)));
                }
                ImageBrush brush = new ImageBrush(Render(visual, width, height));
                brush.Freeze();
                brushes.Add(brush);
            }
            return brushes;
        }
    }
}
