using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using ElneNex.Drawing;

namespace ElneNex
{
    /// <summary>
    /// Represents the type of element label draws on an element.
    /// </summary>
    public enum NucleusDrawMode
    {
        /// <summary>
        /// Neutrons and protons ('trons).
        /// </summary>
        Trons,

        /// <summary>
        /// Element symbol (ex H).
        /// </summary>
        Symbol,

        /// <summary>
        /// Blank (none).
        /// </summary>
        Blank
    }

    /// <summary>
    /// Provides methods to generate a Bohr model (including the nucleus and electron shells).
    /// </summary>
    public class BohrModelGen : IDisposable
    {
        /// <summary>
        /// Gets or sets the pen to draw the outline of the nucleus.
        /// </summary>
        public Pen NucleusOutlinePen { get; set; }

        /// <summary>
        /// Gets or sets the outline width of an electron in percentage of the electron size.
        /// </summary>
        public float ElectronOutlineScale { get; set; }

        /// <summary>
        /// Gets or sets the format of that should be used for showing the label of the Bohr model.
        /// Must be in the form "P{0} N{1}" where 0 is the # of protons and 1 is the # of neutrons.
        /// </summary>
        public string CaptionFormat
        {
            get { return captionFormat; }
            set
            {
                // Formatting with throwaway arguments makes a malformed format string throw here
                // in the setter, before it is stored, instead of later while drawing.
                string.Format(value, 1, 2); //The '2' will never show since it will only be 1 was specified originally.
                captionFormat = value;
            }
        }

        /// <summary>
        /// Two placeholders: {0} gets the atomic number and {1} the neutron count, each on its own
        /// line.
        /// </summary>
        private string captionFormat = "P{0}\r\nN{1}";

        /// <summary>
        /// Gets or sets the size of the padding between the bounding rectangle of the nucleus and the caption in pixels.
        /// </summary>
        public float CaptionPadding { get; set; }

        /// <summary>
        /// Gets or sets the brush used for odd-numbered electrons.
        /// </summary>
        public Brush OddElectronsBrush { get; set; }

        /// <summary>
        /// Gets or sets the brush used for even-numbered electrons (including the 0 index electron).
        /// </summary>
        public Brush EvenElectronsBrush { get; set; }

        /// <summary>
        /// Gets or sets the electron stroke color.
        /// </summary>
        public Color ElectronStrokeColor { get; set; }

        private int nucleusStrokeWidth = 10;

        /// <summary>
        /// Gets or sets the width of stroke to draw around the nucleus.
        /// </summary>
        public int NucleusStrokeWidth
        {
            get { return nucleusStrokeWidth; }
            set
            {
                // Clamped to 0..100 because the value is used as a percentage of the nucleus width
                // when the outline pen is sized.
                if (value < 0)
                {
                    nucleusStrokeWidth = 0;
                }
                else if (value > 100)
                {
                    nucleusStrokeWidth = 100;
                }
                else
                {
                    nucleusStrokeWidth = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the brush to use to fill the nucelus.
        /// </summary>
        public Brush NucleusFillBrush { get; set; }

        /// <summary>
        /// Gets or sets the type of label drawn on the nucleus.
        /// </summary>
        public NucleusDrawMode NucleusType { get; set; }

        /// <summary>
        /// Gets or sets the brush to draw the caption with.
        /// </summary>
        public Brush CaptionForeBrush { get; set; }

        /// <summary>
        /// Gets or sets the caption font family.
        /// </summary>
        public FontFamily CaptionFontFamily { get; set; }

        /// <summary>
        /// Gets or sets the caption font style.
        /// </summary>
        public FontStyle CaptionFontStyle { get; set; }

        /// <summary>
        /// Gets or sets a value indiciating if an extra orbit element should be allowed and shells should be made into 'sections'.
        /// </summary>
        public bool UseSectionOrbits { get; set; }

        private float orbitWidth = 10;

        /// <summary>
        /// Gets or sets the the width of an orbit in percentage of the unscaled size of an electron.
        /// </summary>
        public float OrbitWidth
        {
            get { return orbitWidth; }
            set { orbitWidth = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating if the orbits should be dashed.
        /// </summary>
        public bool DashOrbits { get; set; }

        /// <summary>
        /// Gets or sets the color orbits should be drawn as.
        /// </summary>
        public Color OrbitColor { get; set; }

        /// <summary>
        /// Gets or sets the back color of the diagram.
        /// </summary>
        public Color BackColor { get; set; }

        /// <summary>
        /// Initializes a new instance of <see cref="BohrModelGen"/>.
        /// </summary>
        public BohrModelGen()
        {
            NucleusOutlinePen = new Pen(Color.Black, 10);
            // Zero means the nucleus outline is skipped entirely, even though the pen itself is
            // created with width 10.
            NucleusStrokeWidth = 0;
            CaptionPadding = 0.7f;
            CaptionFontFamily = new FontFamily("Segoe UI");
            CaptionFontStyle = FontStyle.Bold;
            BackColor = Color.Transparent;
            EvenElectronsBrush = new SolidBrush(Color.YellowGreen);
            OddElectronsBrush = new SolidBrush(Color.YellowGreen);
            CaptionForeBrush = new SolidBrush(Color.Black);
            ElectronStrokeColor = Color.Black;
            OrbitColor = Color.FromArgb(90, 90, 90);
            NucleusType = NucleusDrawMode.Trons;
            NucleusFillBrush = new SolidBrush(Color.White);
            DashOrbits = true;
        }

        /// <summary>
        /// Generates a <see cref="Bitmap"/> with the correct size and data for an element.
        /// </summary>
        /// <param name="dimensions">The with & height in pixels.</param>
        /// <param name="element">The element to base shell/proton information on.</param>
        /// <returns>A <see cref="Bitmap"/> trimmed to an exact rectangular bound of the diagram.</returns>
        public Bitmap DrawToBitmap(int dimensions, Element element)
        {
            Bitmap result = new Bitmap(dimensions, dimensions);
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.MakeHighQuality();
                DrawBohrDiagram(graphics, element, dimensions);
            }
            return result;
        }

        /// <summary>
        /// Draws a Bohr diagram with nucleus and electron shells with specified sizes and colors.
        /// </summary>
        /// <param name="graphics">The graphics context to draw on.</param>
        /// <param name="element">The element to base shell/proton information on.</param>
        /// <param name="dimensions">The dimensions of the diagram in pixels.</param>
        public void DrawBohrDiagram(Graphics graphics, Element element, int dimensions)
        {
            // Each shell gets a quarter of its share of the diagram as electron size, e.g. 200 px
            // with 2 shells gives 200 / 2 / 4 = 25 px. An empty shell array divides by zero here.
            int electronWidth = dimensions / element.ShellConfiguration.Length / 4;
            // The nucleus is 14% of the diagram, rounded, e.g. 200 px gives 28 px.
            int nucleusWidth = (int)(dimensions * 0.14 + 0.5);
            float scaledElectronWidth = ElectronOutlineScale / 100f * electronWidth;
            // Space kept free of orbit spacing: nucleus, one electron, and its scaled outline.
            double diagramNeededSpace = nucleusWidth + electronWidth + scaledElectronWidth;
            float orbitOutlineScaled = OrbitWidth / 100f * electronWidth;

            if (UseSectionOrbits)
            {
                // Section orbits add one more ring, so half an electron and one orbit stroke are
                // reserved for it.
                diagramNeededSpace += electronWidth / 2d + orbitOutlineScaled;
            }

            // Remaining space is split evenly between shells, e.g. (200 - 53) / 2 gives 73 px
            // between rings.
            int wBetweenElectrons = (int)((dimensions - diagramNeededSpace) / element.ShellConfiguration.Length);

            graphics.Clear(BackColor);

            // The pen width follows the nucleus size, so a stroke width of 10 on a 28 px nucleus
            // is 2.8 px.
            NucleusOutlinePen.Width = NucleusStrokeWidth / 100f * nucleusWidth;

            Size nucleusSize = new Size(nucleusWidth, nucleusWidth);
            // Integer division can shift the nucleus by up to a pixel from the true center; the
            // orbits use the same rounding, so they stay concentric.
            float x = dimensions / 2 - nucleusSize.Width / 2;
            float y = dimensions / 2 - nucleusSize.Height / 2;
            RectangleF nucleusBounds = new RectangleF(x, y, nucleusWidth, nucleusWidth);
            graphics.FillEllipse(NucleusFillBrush, nucleusBounds);
            if (nucleusStrokeWidth != 0)
                graphics.DrawEllipse(NucleusOutlinePen, nucleusBounds);

            SizeF nucleusBoundsPadded = new SizeF(nucleusWidth * CaptionPadding, nucleusWidth * CaptionPadding);

            if (NucleusType == NucleusDrawMode.Trons)
            {
                string caption = string.Format(captionFormat, element.AtomicNumber, element.Neutrons);
                // AutoSizeFont ignores the font's size and only keeps its family and style, so the
                // size passed here does not matter.
                Font font = AutoSizeFont(new Font(CaptionFontFamily, 1, CaptionFontStyle),
                    caption, graphics, nucleusBoundsPadded);

                SizeF labelSize = graphics.MeasureString(caption, font);

                float labelX = ((float)dimensions / 2) - (labelSize.Width / 2);
                float labelY = ((float)dimensions / 2) - (labelSize.Height / 2);
                graphics.DrawString(caption, font, CaptionForeBrush, labelX, labelY);
                font.Dispose();
            }
            else if (NucleusType == NucleusDrawMode.Symbol && !string.IsNullOrEmpty(element.Symbol))
            {
                Font font = AutoSizeFont(new Font(CaptionFontFamily, 1, CaptionFontStyle),
                    element.Symbol, graphics, nucleusBoundsPadded);
                SizeF labelSize = graphics.MeasureString(element.Symbol, font);
                float labelX = ((float)dimensions / 2) - (labelSize.Width / 2);
                float labelY = ((float)dimensions / 2) - (labelSize.Height / 2);
                graphics.DrawString(element.Symbol, font, CaptionForeBrush, labelX, labelY);
                font.Dispose();
            }

            using (Pen orbitPen = new Pen(OrbitColor, orbitOutlineScaled))
            {
                orbitPen.DashStyle = DashOrbits ? DashStyle.Dash : DashStyle.Solid;
                int ellipsePasses = element.ShellConfiguration.Length;
                if (UseSectionOrbits)
                {
                    // Section mode draws one ring more than there are shells.
                    ellipsePasses++;
                }

                for (int i = 0; i < ellipsePasses; i++)
                {
                    // Ring i has diameter nucleus + (i + 1) gaps, so radius 0 would be the nucleus
                    // edge.
                    int elipseW = (nucleusWidth + wBetweenElectrons + (wBetweenElectrons * i));
                    if (UseSectionOrbits)
                    {
                        // In section mode every ring is pulled in by 1.5 electrons, so the
                        // electrons sit between rings instead of on them.
                        elipseW -= (int)(electronWidth * 1.5 + 0.5);
                    }
                    int elipseH = elipseW;

                    Size elipseSize = new Size(elipseW, elipseH);
                    int posX = dimensions / 2 - elipseSize.Width / 2;
                    int posY = dimensions / 2 - elipseSize.Height / 2;
                    Point elipsePos = new Point(posX, posY);
                    Rectangle bounds = new Rectangle(elipsePos, elipseSize);

                    // A zero-width GDI+ pen still draws a hairline, so zero is tested explicitly
                    // to draw no orbits.
                    if (orbitPen.Width != 0)
                    {
                        graphics.DrawEllipse(orbitPen, bounds);
                    }
                }
            }

            PointF center = new PointF(dimensions / 2f, dimensions / 2f);
            using (Pen ePen = new Pen(ElectronStrokeColor, scaledElectronWidth))
            {
                // Flips once per shell, so the even brush is used for shells 0, 2, 4 and the odd
                // brush for 1, 3, 5.
                bool @switch = true;

                for (int i = 0; i < element.ShellConfiguration.Length; i++)
                {
                    Brush curBrush = @switch ? EvenElectronsBrush : OddElectronsBrush;
                    @switch = !@switch;
                    // Half the diameter of ring i, giving the radius where this shell's electrons
                    // are placed.
                    int thisCircleWidth = (nucleusWidth + wBetweenElectrons * (i + 1)) / 2;
                    // Shell capacity 2n², e.g. 2, 8, 18, 32.
                    int maxAmt = 2 * (int)Math.Pow(i + 1, 2);
                    double rotateDegrees;
                    // Electrons are spaced evenly around the ring. Above capacity the spacing
                    // stays at 360 / capacity, so the extra electrons overlap earlier ones. A
                    // shell of 0 gives infinity here, but then no electrons are drawn.
                    if (element.ShellConfiguration[i] < maxAmt)
                    {
                        rotateDegrees = 360.0 / element.ShellConfiguration[i];
                    }
                    else
                    {
                        rotateDegrees = 360.0 / maxAmt;
                    }

                    for (int j = 0; j < element.ShellConfiguration[i]; j++)
                    {
                        double thisRotation = rotateDegrees * j;

                        Vector electronVector = new Vector(center, thisCircleWidth, 0 + thisRotation);

                        Size electronSize = new Size(electronWidth, electronWidth);

                        float x1 = electronVector.EndPoint.X - electronSize.Width / 2f;
                        float y1 = electronVector.EndPoint.Y - electronSize.Height / 2f;
                        PointF electronBoundsStart = new PointF(x1, y1);
                        RectangleF electronBounds = new RectangleF(electronBoundsStart, electronSize);
                        graphics.FillEllipse(curBrush, electronBounds);
                        // Same hairline issue as the orbit pen: a zero width means draw no outline
                        // at all.
                        if (ePen.Width != 0)
                            graphics.DrawEllipse(ePen, electronBounds);
                    }
                }
            }
        }

        private static Font AutoSizeFont(Font font, string text, Graphics graphics, SizeF fitIn)
        {
            // Starts at 2 pt, then grows by 0.5 pt until the text meets either bound. The returned
            // size is the first one that no longer fits in that direction, so it is one step too
            // large. The seed font and each size passed are disposed.
            using (Font seed = font)
                font = new Font(seed.FontFamily, 2, seed.Style);
            SizeF labelSize = Size.Empty;

            while (labelSize.Width < fitIn.Width && labelSize.Height < fitIn.Height)
            {
                using (Font previous = font)
                    font = new Font(previous.FontFamily, previous.Size + 0.5f, previous.Style);
                labelSize = graphics.MeasureString(text, font);
            }
            return font;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // The brushes set last are disposed here, with the pen and the caption font family.
            CaptionForeBrush.Dispose();
            NucleusOutlinePen.Dispose();
            NucleusFillBrush.Dispose();
            EvenElectronsBrush.Dispose();
            OddElectronsBrush.Dispose();
            CaptionFontFamily.Dispose();
        }
    }
}
