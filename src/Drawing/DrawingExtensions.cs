using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace ElneNex.Drawing
{
    /// <summary>
    /// Provides drawing helpers for GDI+ types.
    /// </summary>
    public static class DrawingExtensions
    {
        /// <summary>
        /// Makes shapes and text drawn on the graphics anti-aliased.
        /// </summary>
        public static void MakeHighQuality(this Graphics graphics)
        {
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
        }

        /// <summary>
        /// Returns a new image of the same size with the bitmap turned about its centre.
        /// </summary>
        public static Image Rotate(this Bitmap bitmap, float degrees)
        {
            Bitmap result = new Bitmap(bitmap.Width, bitmap.Height);
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.MakeHighQuality();
                graphics.TranslateTransform(bitmap.Width / 2f, bitmap.Height / 2f);
                graphics.RotateTransform(degrees);
                graphics.TranslateTransform(-bitmap.Width / 2f, -bitmap.Height / 2f);
                graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
            }
            return result;
        }

        /// <summary>
        /// Returns the color with the amount added to each of its red, green and blue parts.
        /// </summary>
        public static Color ChangeBrightness(this Color color, int amount)
        {
            return Color.FromArgb(color.A, Clamp(color.R + amount), Clamp(color.G + amount), Clamp(color.B + amount));
        }

        private static int Clamp(int value)
        {
            return Math.Max(0, Math.Min(255, value));
        }

        /// <summary>
        /// Returns the largest font of the font's family and style, a multiple of the step in
        /// size, whose text still fits the size, measured on its own graphics.
        /// </summary>
        public static Font AutoSize(this Font font, string text, SizeF fitIn, out SizeF size, float step,
            StringFormatFlags flags)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                return font.AutoSize(text, fitIn, graphics, out size, step, flags);
            }
        }

        /// <summary>
        /// Returns the largest font of the font's family and style, a multiple of the step in
        /// size, whose text still fits the size on the graphics; the smallest step if none fits.
        /// </summary>
        /// <param name="size">The measured size of the text in the returned font.</param>
        public static Font AutoSize(this Font font, string text, SizeF fitIn, Graphics graphics, out SizeF size,
            float step, StringFormatFlags flags)
        {
            using (StringFormat format = new StringFormat(flags))
            {
                Func<int, SizeF> measure = steps =>
                {
                    using (Font each = new Font(font.FontFamily, steps * step, font.Style))
                    {
                        return graphics.MeasureString(text, each, PointF.Empty, format);
                    }
                };
                Func<int, bool> fits = steps =>
                {
                    SizeF measured = measure(steps);
                    return measured.Width <= fitIn.Width && measured.Height <= fitIn.Height;
                };

                // Doubles until the text no longer fits, then halves the gap to the largest fit.
                int low = 1;
                int high = 2;
                while (fits(high))
                {
                    low = high;
                    high *= 2;
                }
                while (high - low > 1)
                {
                    int middle = (low + high) / 2;
                    if (fits(middle)) low = middle;
                    else high = middle;
                }

                size = measure(low);
                return new Font(font.FontFamily, low * step, font.Style);
            }
        }
    }
}
