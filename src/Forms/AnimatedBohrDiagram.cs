/*
 * Shows a Bohr diagram that spins inside a Windows Forms control. SetDiagram renders the element
 * once into a square bitmap through BohrModelGen, and keeps both the bitmap and the element so
 * that a resize can render it again. A timer requests a repaint every 50 ms. Each OnPaint draws
 * the bitmap rotated by the current angle and centred, then moves the angle one degree in the
 * current direction. A mouse press changes the direction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElneNex.Drawing;

namespace ElneNex.Forms
{
    internal class AnimatedBohrDiagram : Control
    {
        /// <summary>
        /// Current rotation in degrees. OnPaint keeps it between 0 and 360 and reads it on the next
        /// paint.
        /// </summary>
        private float angle;
        private Bitmap diagramBitmap;
        private Element lastElement;

        private int SmallestDimension
        {
            get
            {
                if (Width >= Height) return Height;
                return Width;
            }
        }

        private readonly Timer timer = new Timer();
        private Rotation orbitDirection = Rotation.Clockwise;

        public AnimatedBohrDiagram()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            timer.Interval = 50;
            // Ticks only invalidate and the angle advances in OnPaint, so any other repaint also
            // moves it a step.
            timer.Tick += (s, e) => Invalidate();
            timer.Start();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (lastElement != null)
            {
                // Renders the bitmap again at the new size. Before the first SetDiagram there is
                // nothing to redraw.
                SetDiagram(lastElement);
            }
        }

        protected override Size DefaultSize
        {
            get { return new Size(100, 100); }
        }

        public void SetDiagram(Element element)
        {
            lastElement = element;

            using (BohrModelGen bohr = new BohrModelGen())
            {
                Color orbitColor = Color.FromArgb(30, 30, 30);
                bohr.DashOrbits = false;
                bohr.NucleusFillBrush = new SolidBrush(orbitColor);
                bohr.OddElectronsBrush = new SolidBrush(orbitColor);
                bohr.EvenElectronsBrush = new SolidBrush(orbitColor);
                bohr.OrbitColor = orbitColor;
                bohr.NucleusType = NucleusDrawMode.Blank;

                // Leaves a margin around the smaller side: a 200 by 150 control gives a 135 pixel
                // square bitmap. A side of 0 or 1 keeps the old bitmap.
                int bitmapSize = (int)(SmallestDimension * 0.9f);
                if (bitmapSize > 1)
                {
                    // The earlier bitmap is disposed as it is replaced.
                    diagramBitmap?.Dispose();
                    diagramBitmap = bohr.DrawToBitmap(bitmapSize, element);
                    Invalidate();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                timer.Dispose();
                diagramBitmap?.Dispose();
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (diagramBitmap != null)
            {
                // The rotated copy is a new image, so it is disposed right after drawing. It is
                // placed so its centre sits at the control's centre, with rounding.
                Image rotated = diagramBitmap.Rotate(angle);
                int infoX = (int)(Width / 2f - rotated.Width / 2f + 0.5);
                int infoY = (int)(Height / 2f - rotated.Height / 2f + 0.5);
                e.Graphics.DrawImageUnscaled(rotated, infoX, infoY);
                rotated.Dispose();
            }

            if (!Enabled) return;

            switch (orbitDirection)
            {
                case Rotation.Clockwise:
                    {
                        // The test reads the angle before the increment, so a stored 360 becomes 0
                        // rather than 361.
                        if (angle++ >= 360)
                        {
                            angle = 0;
                        }
                        break;
                    }
                case Rotation.CounterClockwise:
                    {
                        // In the same way, a stored 0 becomes 360 rather than -1.
                        if (angle-- <= 0)
                        {
                            angle = 360;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseDown"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Steps to the next Rotation value. Any value whose integer form is above 2 wraps to
            // Rotation.None.
            if ((int)++orbitDirection > 2)
            {
                orbitDirection = Rotation.None;
            }
        }
    }
}
