/*
 * Draws one periodic-table cell: the element's symbol centred, its atomic number at the top left,
 * and a background taken from the element's group. Every live cell is kept in a static list. The
 * constructor adds it, Dispose removes it, and AutoSizeText uses the list to size two shared
 * static fonts from the first cell and then repaint each cell. Selection, hover and the enabled
 * state only change the colours chosen at paint time.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElneNex.Drawing;

namespace ElneNex.Forms
{
    public class ElementCell : Control
    {
        /// <summary>
        /// Registry of live cells. AllCells exposes it read-only and AutoSizeText walks it.
        /// </summary>
        private static readonly List<ElementCell> allCells;

        private static Font SymbolFont { get; set; }

        private bool selected;

        /// <summary>
        /// Gets or sets a value indicating if this cell is selected, and should be colored differently.
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected != value)
                {
                    selected = value;
                    Invalidate();
                }
            }
        }

        public static readonly ReadOnlyCollection<ElementCell> AllCells;

        private static Font AtomicNumberFont { get; set; }

        static ElementCell()
        {
            allCells = new List<ElementCell>();
            AllCells = new ReadOnlyCollection<ElementCell>(allCells);
            SymbolFont = new Font("Helvetica", 14f, FontStyle.Bold);
            AtomicNumberFont = new Font("Helvetica", 9f, FontStyle.Bold);
        }

        /// <summary>
        /// The fonts are shared by every cell, so they are fitted to the first cell only, and cells
        /// of other sizes get the same fonts. The three-letter sample is fitted to the full width
        /// and 40% of the height, and the two-digit sample to the full width and 26%. Throws when
        /// no cell exists.
        /// </summary>
        public static void AutoSizeText()
        {
            ElementCell first = allCells.FirstOrDefault();
            if (first == null)
            {
                throw new System.NullReferenceException("'AllCells' needs at least one element before this method is called.");
            }

            SizeF outSize;
            SizeF size1 = new SizeF(first.Width, first.Height * 0.4f);
            SymbolFont = SymbolFont.AutoSize("Uuo", size1, out outSize, 0.5f, StringFormatFlags.NoWrap);

            SizeF size2 = new SizeF(first.Width, first.Height * 0.26f);
            AtomicNumberFont = AtomicNumberFont.AutoSize("00", size2, out outSize, 0.5f, StringFormatFlags.NoWrap);

            // Each cell repaints so it picks up the new fonts.
            foreach (ElementCell cell in allCells)
            {
                cell.Invalidate();
            }
        }

        private Element element;

        /// <summary>
        /// Gets or sets the element this cell should represent.
        /// If no element is provided, it will be blank.
        /// </summary>
        [Browsable(false)]
        public Element Element
        {
            get { return element; }
            set
            {
                element = value;

                if (element != null)
                {
                    // A null element keeps the previous back colour, and the cell then paints only
                    // its background.
                    BackColor = ElementGroupInfo.GetInfo(element.Group).Color;
                }

                Invalidate();
            }
        }

        public ElementCell()
        {
            allCells.Add(this);
            DoubleBuffered = true;
            ForeColor = Color.FromArgb(30, 30, 30); //Defaults
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Keeps the registry from holding disposed cells, so AutoSizeText never treats one as
            // the first cell.
            allCells.Remove(this);
        }

        /// <summary>
        /// Gets or sets the foreground color of the control.
        /// </summary>
        [DefaultValue(typeof(Color), "30, 30, 30")]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        protected override Padding DefaultMargin
        {
            get { return new Padding(1); }
        }

        protected override Size DefaultSize
        {
            get { return new Size(50, 50); }
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            // Hover is detected in GetDrawingBackColor from the cursor position, so entering and
            // leaving only need to request a repaint.
            Invalidate();
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            Focus();
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            Invalidate();
        }

        private Color GetDrawingBackColor()
        {
            // The order of these checks sets precedence: disabled wins over selected, and selected
            // wins over hover. A selected cell inverts its colours and uses ForeColor as the
            // background.
            if (!Enabled) return Color.FromArgb(50, 50, 50);
            if (Selected) return ForeColor;
            if (ClientRectangle.Contains(PointToClient(Cursor.Position)))
            {
                return BackColor.ChangeBrightness(25);
            }
            return BackColor;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(GetDrawingBackColor());

            if (element != null)
            {
                // The text takes the colour opposite the background: BackColor when selected,
                // ForeColor otherwise.
                SolidBrush brush = new SolidBrush(Selected ? BackColor : ForeColor);

                SizeF symbolSize = e.Graphics.MeasureString(element.Symbol, SymbolFont);
                float x = Width / 2f - symbolSize.Width / 2;
                float y = Height / 2f - symbolSize.Height / 2;
                e.Graphics.DrawString(element.Symbol, SymbolFont, brush, x, y);

                string atomicNumberStr = element.AtomicNumber.ToString();
                // The atomic number sits 5% in from the top left, for example at (2.5, 2.5) in the
                // default 50 by 50 cell.
                x = Width * 0.05f;
                y = Height * 0.05f;
                e.Graphics.DrawString(atomicNumberStr, AtomicNumberFont, brush, x, y);

                brush.Dispose();
            }
        }
    }
}
