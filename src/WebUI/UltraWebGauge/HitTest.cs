using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Infragistics.WebUI.Shared;
using Infragistics.UltraGauge.Resources;


namespace Infragistics.WebUI.UltraWebGauge {
	#region RefreshEventArgs

	/// <summary>
	/// Contains information about mouse clicks and other interoperations, passed when server-side code processes a post-back for an UltraGauge.
	/// </summary>
	public class RefreshEventArgs : EventArgs {
		#region members, constructors, destructors

		private HitTest hitTest;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="hitTest"></param>
        internal RefreshEventArgs(HitTest hitTest) {
			this.hitTest = hitTest;
		}
        #endregion

        #region properties

        /// <summary>
        /// Gets <see cref="HitTest"/>
        /// </summary>
        public HitTest HitTest { 
			get {
				return this.hitTest; 
			} 
		}
        #endregion
    }
    #endregion

    #region HitTest
    /// <summary>
    /// Defines methods for an <see cref="RefreshEventArgs.HitTest"/> instance to provide information about where a mouse click occurred in a rendering of an <see cref="UltraGauge"/>.
    /// </summary>
    public class HitTest
    {
        // members

        UltraGauge owner;
        int x = -1;
        int y = -1;
        int width;
        int height;
        bool shift;
        bool ctrl;
        bool alt;
        bool mouseDown;
        String eventName;

        // constructors

        internal HitTest(UltraGauge owner) {
            this.owner = owner;
            String valueFromClient = owner.ValueFromClient;
            if (null != valueFromClient) {
                String[] parts = valueFromClient.Split(':');
                // need 6 pieces	    
                if (parts.Length >= 6) {
                    int rawX = -1;
                    int rawY = -1;
                    int shownWidth = 0;
                    int shownHeight = 0;
                    try {
                        rawX = int.Parse(parts[0], CultureInfo.CurrentCulture);
                    } catch {
                        return;
                    }
                    try {
                        rawY = int.Parse(parts[1], CultureInfo.CurrentCulture);
                    } catch {
                        return;
                    }
                    try {
                        shownWidth = int.Parse(parts[2], CultureInfo.CurrentCulture);
                    } catch {
                        return;
                    }
                    try {
                        shownHeight = int.Parse(parts[3], CultureInfo.CurrentCulture);
                    } catch {
                        return;
                    }
                    // The shown width and height are divisors, so a zero in either leaves the position
                    // unknown instead of throwing.
                    if (shownWidth == 0 || shownHeight == 0) {
                        return;
                    }

                    Size imageSize = owner.GetRunTimeImageSize();
                    width = imageSize.Width;
                    height = imageSize.Height;
                    // Scales the client point to the rendered image using integer division, so a
                    // raw 50 over 100 on a 200-wide image gives 100.
                    x = width * rawX / shownWidth;
                    y = height * rawY / shownHeight;

                    // The modifier bits are 1 shift, 2 ctrl, 4 alt and 8 mouse down, and a bad
                    // value leaves all four false without dropping the parsed position.
                    int modifiers;
                    try {
                        modifiers = int.Parse(parts[4], CultureInfo.CurrentCulture);
                        shift = (modifiers & 1) != 0;
                        ctrl = (modifiers & 2) != 0;
                        alt = (modifiers & 4) != 0;
                        mouseDown = (modifiers & 8) != 0;
                    } catch {
                        // ignore
                    }

                    eventName = parts[5];
                }
            }
        }

        // properties

        /// <summary>
        /// Gets the string name of the event sent by the client.
        /// </summary>
        public String EventName { get{ return eventName; } }

        /// <summary>
        /// Gets whether the shift key was pressed on the client when the mouse down/click event occurred.
        /// </summary>
        public bool IsShiftDown { get { return shift; } }

        /// <summary>
        /// Gets whether the ctrl key was pressed on the client when the mouse down/click event occurred.
        /// </summary>
        public bool IsCtrlDown { get{ return ctrl; } }

        /// <summary>
        /// Gets whether the alt key was pressed on the client when the mouse down/click event occurred.
        /// </summary>
        public bool IsAltDown { get { return alt; } }

        /// <summary>
        /// Gets whether the client was still considered down when the mouse up/click event occurred.
        /// </summary>
        public bool IsMouseDown { get { return mouseDown; } }

        /// <summary>
        /// Gets the zero-based x coordinate of the mouse down/click event in the rendered image, or -1 if x is unknown.
        /// </summary>
        public int X { get { return x; } }

        /// <summary>
        /// Gets the zero-based y coordinate of the mouse down/click event in the rendered image, or -1 if y is unknown.
        /// </summary>
        public int Y { get { return y; } }

        /// <summary>
        /// Gets the width of the current rendering that was active when the mouse down/click event occurred.
        /// </summary>
        public int Width { get { return width; } }

        /// <summary>
        /// Gets the height of the current rendering that was active when the mouse down/click event occurred.
        /// </summary>
        public int Height { get { return height; } }

        // methods

        /// <summary>
        /// Returns whether the current rendering point of the mouse down/click event is inside a gauge's bounds
        /// </summary>
        /// <param name="gauge">The gauge</param>
        /// <returns>true if inside the bounds represented by <paramref name="gauge"/>.Bounds</returns>
        public bool IsInside(Gauge gauge) {
            return null != GetBounds(gauge);
        }

        /// <summary>
        /// Gets a value between 0 and 360 representing the angle in degrees of the mouse down/click event from the center of the gauge's bounds
        /// </summary>
        /// <param name="gauge">The gauge</param>
        /// <returns>The simplified angle, or -1 if the event is not inside the gauge's bounds</returns>
        public double GetAngle(Gauge gauge) {
            return IsInside(gauge) ? Geometry.SimplifyAngle(Geometry.RadianToDegree(GetAnglePI(gauge))) : -1;
        }

        private double GetAnglePI(Gauge gauge) {
            double[] bounds = GetBounds(gauge);
            if (null == bounds) {
                return -1;
            }
            // The offsets are measured from the centre of the gauge, because bounds holds left,
            // top, width and height in that order.
            double xComponent = this.x - bounds[0] - bounds[2] / 2;
            double yComponent = this.y - bounds[1] - bounds[3] / 2;

            // A point level with the centre gives pi/2, and the centre itself 0.
            double angle = Math.Atan2(Math.Abs(xComponent), Math.Abs(yComponent));

            // Folds the first-quadrant angle into the full circle for the quadrant the point is
            // in, taking upward in the image as negative y.
            if (!(xComponent >= 0 && yComponent <= 0)) {
                if (xComponent >= 0)
                    angle = Math.PI - angle;
                else if (yComponent <= 0)
                    angle = 2 * Math.PI - angle;
                else angle = Math.PI + angle;
            }

            // The pi/2 shift moves the zero direction by a quarter turn, so a point straight above
            // the centre gives -pi/2 before GetAngle simplifies it.
            angle -= Math.PI / 2;
            return angle;
        }

        private double[] GetBounds(Gauge gauge) {
            // Needs a known click position inside the rendered image, plus a render size of at
            // least one pixel.
            if (null == gauge || x < 0 || y < 0 || this.width < 1 || this.height < 1 || x > this.width || y > this.height) {
                return null;
            }
            Rectangle bounds = gauge.Bounds;
            double gaugeWidth = bounds.Width;
            double gaugeHeight = bounds.Height;
            double gaugeLeft = bounds.Left;
            double gaugeTop = bounds.Top;
            // Percent bounds are scaled by the render size, so 50 percent of a 200 wide render is
            // 100 pixels.
            if (gauge.BoundsMeasure == Measure.Percent) {
                gaugeWidth = gaugeWidth * this.width / 100;
                gaugeHeight = gaugeHeight * this.height / 100;
                gaugeLeft = gaugeLeft * this.width / 100;
                gaugeTop = gaugeTop * this.height / 100;
            }
            // A gauge size of zero or less is taken to mean the full render size.
            if (gaugeWidth <= 0) gaugeWidth = this.width;
            if (gaugeHeight <= 0) gaugeHeight = this.height;
            // The edges count as inside, and the array is returned as left, top, width, height.
            if (this.x < gaugeLeft || this.x > gaugeLeft + gaugeWidth || this.y < gaugeTop || this.y > gaugeTop + gaugeHeight) {
                return null;
            } else {
                return new double[] { gaugeLeft, gaugeTop, gaugeWidth, gaugeHeight };
            }
        }
    }
    #endregion
}
