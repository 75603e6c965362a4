/*
 * Draws a legend of element groups as a grid of captions in two columns and five rows, and reports
 * which group the mouse is over. UpdateButtonBounds splits the client area into ten rectangles in
 * row order. Rectangle i stands for ElementGroupInfo.Default[i] in both painting and hit tests, so
 * that list needs at least ten entries. A resize rebuilds the rectangles and then refits the font
 * to them. IsolatedGroup greys out every caption except its own group's, and HoveredGroup
 * highlights one cell and raises HoveredGroupChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElneNex.Forms
{
    internal class ElementGroupDisplay : Control
    {
        private RectangleF[] buttonRects;

        private ElementGroup isolatedGroup;

        [Description("Which group should be color isolated.")]
        [Category("Appearance")]
        public ElementGroup IsolatedGroup
        {
            get { return isolatedGroup; }
            set
            {
                // Repaints only when the value actually changes.
                if (isolatedGroup == value)
                {
                    return;
                }

                isolatedGroup = value;
                Invalidate();
            }
        }

        private ElementGroup hoveredGroup;

        [Browsable(false)]
        public ElementGroup HoveredGroup
        {
            get { return hoveredGroup; }
            private set
            {
                if (hoveredGroup == value)
                {
                    return;
                }

                hoveredGroup = value;
                // The event starts with an empty handler, so it can be raised without a null
                // check. It fires before the repaint.
                HoveredGroupChanged(this, EventArgs.Empty);
                Invalidate();
            }
        }

        [Description("Occurs when the value of the HoveredGroup property has changed.")]
        [Category("Property Changed")]
        public event EventHandler HoveredGroupChanged = delegate { };

        public ElementGroupDisplay()
        {
            ForeColor = Color.Black; //Defaults
            DoubleBuffered = true;
            ResizeRedraw = true;

            // The rectangles must exist before AutoSizeFont runs, because it reads the first one.
            UpdateButtonBounds();

            // Only the family and style of this font carry through, because AutoSizeFont replaces
            // its size.
            Font = new Font("Helvetica", 9.75f, FontStyle.Bold);
            AutoSizeFont();
        }

        /// <summary>
        /// Gets or sets the foreground color of the control.
        /// </summary>
        [DefaultValue(typeof(Color), "Black")]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseLeave"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            HoveredGroup = ElementGroup.None;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseMove"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // RectangleF.Contains excludes the right and bottom edges, so at most one rectangle
            // matches. With a 200 by 250 client each cell is 100 by 50, and a point at (150, 60)
            // lands in row 1, column 1, which is index 3. A point outside every rectangle leaves
            // HoveredGroup as it was.
            for (int i = 0; i < buttonRects.Length; i++)
            {
                if (buttonRects[i].Contains(e.Location))
                {
                    HoveredGroup = ElementGroupInfo.Default[i].Group;
                }
            }
        }

        private void AutoSizeFont()
        {
            string longestCaption = string.Empty;
            SizeF biggestSize = Size.Empty;
            // Disposed once the font is fitted.
            Graphics graphics = CreateGraphics();

            // Finds the caption that is widest at the current font. Only that caption is fitted
            // below.
            foreach (ElementGroupInfo info in ElementGroupInfo.Default)
            {
                SizeF thisSize = graphics.MeasureString(info.Caption, Font);
                if (thisSize.Width > biggestSize.Width)
                {
                    biggestSize = thisSize;
                    longestCaption = info.Caption;
                }
            }

            Font adjusted = new Font(Font.FontFamily, 1, Font.Style);
            // All cells are the same size, so the first one stands for all of them. Shrinking by
            // 15% on each side leaves 70% of the width: a 100 by 50 cell gives a 70 pixel target,
            // and height is not checked.
            RectangleF elementRect = buttonRects[0];
            float ratio = 0.15f;
            float xDiff = elementRect.Width * ratio;
            float yDiff = elementRect.Height * ratio;
            elementRect.Inflate(-xDiff, -yDiff); //Make the element a little smaller than the entire window so padding will be added.

            // Grows by 1 pt at a time from 1 pt and stops at the first size whose width reaches
            // the target, so the caption ends at or just over it. Each outgrown font is disposed.
            while (graphics.MeasureString(longestCaption, adjusted).Width < elementRect.Width)
            {
                using (Font previous = adjusted)
                    adjusted = new Font(previous.FontFamily, previous.Size + 1, Font.Style);
            }

            graphics.Dispose();
            Font = adjusted;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateButtonBounds();
            AutoSizeFont();
        }

        private void UpdateButtonBounds()
        {
            List<RectangleF> boundingRects = new List<RectangleF>();

            // Cells are laid out row by row, two to a row, so index i is row i / 2 and column i %
            // 2.
            float height = ClientSize.Height / 5f;
            float width = ClientSize.Width / 2f;

            for (int i = 0; i < 5f; i++)
            {
                float y = height * i;

                for (int j = 0; j < 2f; j++)
                {
                    float x = width * j;
                    boundingRects.Add(new RectangleF(x, y, width, height));
                }
            }

            buttonRects = boundingRects.ToArray();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            for (int i = 0; i < buttonRects.Length; i++)
            {
                ElementGroupInfo info = ElementGroupInfo.Default[i];
                bool hover = info.Group == HoveredGroup;
                if (hover)
                {
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(40, 40, 40)))
                        e.Graphics.FillRectangle(brush, buttonRects[i]);
                }

                string caption = info.Caption;
                SizeF size = e.Graphics.MeasureString(caption, Font);
                float x = buttonRects[i].X + buttonRects[i].Width / 2 - size.Width / 2;
                float y = buttonRects[i].Y + buttonRects[i].Height / 2 - size.Height / 2;
                bool active = isolatedGroup == ElementGroup.None || isolatedGroup == info.Group; //If the element is in the isolated group/no element is being isolated.
                // A hovered group shows its own colour even while another group is isolated.
                // Otherwise, captions outside the isolated group are grey.
                Color brushColor = active || hover ? info.Color : Color.FromArgb(60, 60, 60);
                using (SolidBrush brush = new SolidBrush(brushColor))
                    e.Graphics.DrawString(info.Caption, Font, brush, x, y);
            }
        }
    }
}
