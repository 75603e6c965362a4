using System;
using System.Drawing;

namespace ElneNex.Drawing
{
    /// <summary>
    /// Represents a line from a start point with a length and an angle.
    /// </summary>
    public struct Vector
    {
        /// <summary>
        /// Gets the point at the vector's length and angle from its start.
        /// </summary>
        public PointF EndPoint { get; private set; }

        /// <summary>
        /// Initializes a new instance of <see cref="Vector"/>.
        /// </summary>
        /// <param name="start">The start point.</param>
        /// <param name="length">The length in pixels.</param>
        /// <param name="degrees">The angle in degrees, clockwise from the positive x-axis on screen.</param>
        public Vector(PointF start, float length, double degrees) : this()
        {
            double radians = degrees * Math.PI / 180;
            EndPoint = new PointF(start.X + (float)(length * Math.Cos(radians)), start.Y + (float)(length * Math.Sin(radians)));
        }
    }
}
