/*
 * Paints one element as a tile in its group's colour: the symbol centred, the atomic number
 * top-left, the shell configuration at the top right, and the name above the atomic mass at the
 * bottom. ShowElement stores the element, refits the fonts and invalidates the control. OnPaint
 * refits the fonts on every paint, and ResizeRedraw forces a repaint on resize, so the text scales
 * with the control. Each font is fitted by Font.AutoSize into a box sized from the control, and
 * the measured sizes it returns are used to position the text.
 */
using System.Drawing;
using System.Windows.Forms;
using ElneNex.Drawing;

namespace ElneNex.Forms
{
    internal class ElementInfoDisplay : Control
    {
        /// <summary>
        /// Share of the control height given to each text's fitting box; at a height of 200 the
        /// symbol box is 70 pixels tall.
        /// </summary>
        private const float ATOMIC_NUMBER_SCALE = .2f;
        private const float ATOMIC_WEIGHT_SCALE = .12f;
        private const float SYMBOL_SCALE = .35f;
        private const float NAME_SCALE = .15f;
        /// <summary>
        /// Seven rows of two digits used only to fit the shell font, so its size does not depend on
        /// the element's actual configuration.
        /// </summary>
        private const string SHELL_CONFIG_DEFAULT = "00\n00\n00\n00\n00\n00\n00\n";
        private Element element;
        private Font atomicNumberFont;
        private Font atomicWeightFont;
        private Font symbolFont;
        private Font nameFont;
        private Font shellConfigFont;
        private SizeF atomicNumberSize;
        private SizeF atomicWeightSize;
        private SizeF symbolSize;
        private SizeF nameSize;
        private SizeF shellConfigSize;

        public ElementInfoDisplay()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public void ShowElement(Element element)
        {
            this.element = element;
            UpdateFontSizes();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.Clear(BackColor);
            // With no element shown, only the background is cleared.
            if (element == null)
            {
                return;
            }
            UpdateFontSizes();

            Color groupColor = ElementGroupInfo.GetInfo(element.Group).Color;
            SolidBrush brush = new SolidBrush(groupColor);

            // The symbol is measured again here because symbolSize was fitted to "Uuo", not to
            // this element's symbol.
            SizeF size = e.Graphics.MeasureString(element.Symbol, symbolFont);

            // Draw symbol
            float x = Width / 2f - size.Width / 2f;
            // Centres the symbol; with a width of 200 and a symbol width of 80, x = 100 - 40 = 60.
            float y = Height / 2f - size.Height / 2f;
            e.Graphics.DrawString(element.Symbol, symbolFont, brush, x, y);

            // Draw atomic number
            string atomicNumberText = element.AtomicNumber.ToString();
            float atomicNumberScaleX = .07f;
            e.Graphics.DrawString(atomicNumberText, atomicNumberFont, brush, Width * atomicNumberScaleX,
                Height * atomicNumberScaleX);

            // Draw element electron configuration
            float configScaleY = .1f;
            // Sets x 4% of the width in from the right edge (192 at a width of 200), and the
            // right-to-left format lays the shell text out from there.
            x = Width - Width * .04f;
            y = Height * configScaleY;

            using (StringFormat format = new StringFormat(StringFormatFlags.DirectionRightToLeft))
            {
                e.Graphics.DrawString(element.GetShellsVerticalString(), shellConfigFont, brush, x, y, format);
            }

            // Draw element atomic weight
            atomicNumberText = element.AtomicMass.ToString();
            float atomicWeightScale = .07f;
            x = Width / 2f - atomicWeightSize.Width / 2f;
            // Leaves a bottom margin of 7% of the height; with a height of 200 and a text height
            // of 20, y = 200 - 20 - 14 = 166.
            y = Height - atomicWeightSize.Height - Height * atomicWeightScale;
            e.Graphics.DrawString(atomicNumberText, atomicWeightFont, brush, x, y);

            // Draw element name
            float nameScaleY = .07f;
            x = Width / 2f - nameSize.Width / 2f;
            // Stacks the name directly above the mass line, using the mass height measured in
            // UpdateFontSizes.
            y = Height - nameSize.Height - atomicWeightSize.Height - Height * nameScaleY;
            e.Graphics.DrawString(element.Name, nameFont, brush, x, y);

            brush.Dispose();
        }

        /// <summary>
        /// Replaces the five fonts and their out sizes; OnPaint relies on these sizes, so this must
        /// run before drawing.
        /// </summary>
        private void UpdateFontSizes()
        {
            if (element == null)
            {
                return;
            }
            // The fonts fitted before are released, as each call fits five new ones.
            symbolFont?.Dispose();
            atomicNumberFont?.Dispose();
            shellConfigFont?.Dispose();
            atomicWeightFont?.Dispose();
            nameFont?.Dispose();
            SizeF size = new SizeF(Width, Height * SYMBOL_SCALE);
            // Fitting to the three-letter "Uuo" gives every symbol the same font size for a given
            // control size.
            symbolFont = Font.AutoSize("Uuo", size, out symbolSize, .5f, StringFormatFlags.NoWrap);

            size = new SizeF(Width, Height * ATOMIC_NUMBER_SCALE);
            string atomicNumberText = element.AtomicNumber.ToString();
            atomicNumberFont = Font.AutoSize(atomicNumberText, size, out atomicNumberSize, .5f, StringFormatFlags.NoWrap);

            // The shell configuration may use up to 80% of the height because it spans seven
            // lines.
            size = new SizeF(Width, Height * .8f);
            shellConfigFont = Font.AutoSize(SHELL_CONFIG_DEFAULT, size, out shellConfigSize, .5f,
                StringFormatFlags.DirectionRightToLeft);

            size = new SizeF(Width, Height * ATOMIC_WEIGHT_SCALE);
            atomicNumberText = element.AtomicMass.ToString();
            atomicWeightFont = Font.AutoSize(atomicNumberText, size, out atomicWeightSize, .5f, StringFormatFlags.NoWrap);

            // The name is limited to 60% of the width so that long names are shrunk to fit.
            size = new SizeF(Width * .6f, Height * NAME_SCALE);
            nameFont = Font.AutoSize(element.Name, size, out nameSize, .5f, StringFormatFlags.NoWrap);
        }
    }
}
