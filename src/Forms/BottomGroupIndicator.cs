/*
 * Shows a control split into an upper and a lower half, each lit in its element-group colour while
 * the mouse is over it. Mouse movement picks the group from the half under the cursor and assigns
 * HoveredGroup. Only a real change of HoveredGroup raises HoveredGroupChanged and queues a
 * repaint. OnPaint reads the stored group to pick each half's fill, and leaving the control resets
 * it to None.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ElneNex.Forms
{
    [DefaultEvent("HoveredGroupChanged")]
    internal class BottomGroupIndicator : Control
    {
        #region Event Handling

        [Category("Property Changed")]
        [Description("Occurs when the value of the HoveredGroup property has changed.")]
        public event EventHandler HoveredGroupChanged = new EventHandler((s, e) => { });

        #endregion

        #region Definitions

        private System.Drawing.RectangleF UpperClientBounds
        {
            // Dividing by 2f keeps odd heights exact: a height of 21 gives two halves of 10.5.
            get { return new RectangleF(0, 0, Width, Height / 2f); }
        }

        private System.Drawing.RectangleF LowerClientBounds
        {
            get { return new RectangleF(0, Height / 2f, Width, Height / 2f); }
        }

        #endregion

        #region Properties

        private ElementGroup hoveredGroup;

        [Browsable(false)]
        public ElementGroup HoveredGroup
        {
            get { return hoveredGroup; }
            private set
            {
                // Repeated moves within one half assign the same value, so no event or repaint
                // follows.
                if (value != hoveredGroup)
                {
                    hoveredGroup = value;
                    HoveredGroupChanged(this, EventArgs.Empty);
                    Invalidate();
                }
            }
        }

        #endregion

        #region Constructor

        public BottomGroupIndicator()
            : base()
        {
            DoubleBuffered = true;
            BackColor = Color.FromArgb(50, 50, 50);
            // The halves depend on Height, so a resize must repaint them.
            this.ResizeRedraw = true;
        }

        /// <summary>
        /// This matches the colour set in the constructor, so the designer treats it as the
        /// default.
        /// </summary>
        [DefaultValue(typeof(Color), "50, 50, 50")]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        #endregion

        #region Methods

        protected override void OnPaint(PaintEventArgs e)
        {
            Color color;
            if (hoveredGroup == ElementGroup.Lanthanide)
                color = ElementGroupInfo.GetInfo(ElementGroup.Lanthanide).Color;
            else
                color = BackColor;
            using (SolidBrush brush = new SolidBrush(color))
                e.Graphics.FillRectangle(brush, UpperClientBounds);

            if (hoveredGroup == ElementGroup.Actinide)
                color = ElementGroupInfo.GetInfo(ElementGroup.Actinide).Color;
            else
                color = BackColor;
            using (SolidBrush brush = new SolidBrush(color))
                e.Graphics.FillRectangle(brush, LowerClientBounds);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Without this reset, the last hovered half would stay highlighted after the cursor
            // leaves.
            HoveredGroup = ElementGroup.None;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            RectangleF rect = UpperClientBounds;
            // A point in neither half leaves HoveredGroup unchanged.
            if (rect.Contains(e.Location))
                HoveredGroup = ElementGroup.Lanthanide;
            else if (LowerClientBounds.Contains(e.Location))
                HoveredGroup = ElementGroup.Actinide;
        }

        #endregion
    }
}
