/*
 * Defines an ellipse shape on top of Prim. The base class does the sizing and positioning and
 * produces the bounding rectangle rect0. Each SetSize override adds an ellipse inscribed in rect0
 * to the shape's path, but only when the base call reports success. The overloads that take an
 * angle then turn that path by the negated angle using the shared matScal matrix and reset the
 * matrix afterwards. Drawing is left entirely to the base class.
 */
namespace D2Editor
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.InteropServices;

    /// <summary>
    /// AutoDual exposes the class's public members to COM through a dual interface, while
    /// ComVisible(false) keeps every SetSize overload and Draw out of that interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Ellip : Prim
    {
        /// <summary>
        /// The default instance uses fixed picture metrics, a 500 by 500 picture with 10-unit
        /// pixels, and places a 50 by 50 ellipse at (50, 120).
        /// </summary>
        public Ellip()
        {
            this.Prop.typeGeom = "Эллипс";
            this.path.AddEllipse(this.rect0);
            this.SetSize(50f, 120f, 50f, 50f, 500, 500, 10f, 10f);
        }

        /// <summary>
        /// The size is five pixels in each direction, so with pixelX = 2 and pixelY = 3 the ellipse
        /// is 10 by 15 units at (50, 120).
        /// </summary>
        public Ellip(int pictWidth, int pictHeight, float pixelX, float pixelY) : base(pictWidth, pictHeight, pixelX, pixelY)
        {
            this.Prop.typeGeom = "Эллипс";
            this.path.AddEllipse(this.rect0);
            this.SetSize(50f, 120f, 5f * pixelX, 5f * pixelY, pictWidth, pictHeight, pixelX, pixelY);
        }

        ~Ellip()
        { }

        [ComVisible(false)]
        public override bool SetSize(float newX, float newY, float newWidth, float newHeight, int pictWidth, int pictHeight, float pixelX, float pixelY)
        {
            // The ellipse is only added when the base accepts the new geometry. On false the path
            // is left as the base left it, and false is passed up.
            if (base.SetSize(newX, newY, newWidth, newHeight, pictWidth, pictHeight, pixelX, pixelY))
            {
                this.path.AddEllipse(this.rect0);
                return true;
            }
            return false;
        }

        [ComVisible(false)]
        public override bool SetSize(float newX, float newY, float newWidth, float newHeight, int pictWidth, int pictHeight, float pixelX, float pixelY, float ratio, bool b)
        {
            // The ratio variant follows the same pattern, adding the ellipse only after the base
            // reports success.
            if (base.SetSize(newX, newY, newWidth, newHeight, pictWidth, pictHeight, pixelX, pixelY, ratio, true))
            {
                this.path.AddEllipse(this.rect0);
                return true;
            }
            return false;
        }

        [ComVisible(false)]
        public override bool SetSize(float newX, float newY, float newWidth, float newHeight, float newAngle, int pictWidth, int pictHeight, float pixelX, float pixelY)
        {
            if (base.SetSize(newX, newY, newWidth, newHeight, newAngle, pictWidth, pictHeight, pixelX, pixelY))
            {
                this.path.AddEllipse(this.rect0);
                // Reset clears any prior transform so this rotation is not compounded with earlier
                // ones. RotateAt with a positive angle turns clockwise on a y-down surface, so
                // negating Prop.Angle turns the path counterclockwise about the first base point.
                this.matScal.Reset();
                this.matScal.RotateAt(-this.Prop.Angle, this.basPoints[0], MatrixOrder.Prepend);
                this.path.Transform(this.matScal);
                // Returns matScal to identity so the matrix holds no rotation once the call
                // returns.
                this.matScal.Reset();
                return true;
            }
            return false;
        }

        [ComVisible(false)]
        public override bool SetSize(float newX, float newY, float newWidth, float newHeight, float newAngle, int pictWidth, int pictHeight, float pixelX, float pixelY, float ratio, bool b)
        {
            if (base.SetSize(newX, newY, newWidth, newHeight, newAngle, pictWidth, pictHeight, pixelX, pixelY, ratio, true))
            {
                this.path.AddEllipse(this.rect0);
                this.matScal.Reset();
                this.matScal.RotateAt(-this.Prop.Angle, this.basPoints[0], MatrixOrder.Prepend);
                this.path.Transform(this.matScal);
                this.matScal.Reset();
                return true;
            }
            return false;
        }

        [ComVisible(false)]
        public override bool SetSize(float newX, float newY, int newZ, float newWidth, float newHeight, float newAngle, int pictWidth, int pictHeight, float pixelX, float pixelY)
        {
            if (base.SetSize(newX, newY, newZ, newWidth, newHeight, newAngle, pictWidth, pictHeight, pixelX, pixelY))
            {
                this.path.AddEllipse(this.rect0);
                this.matScal.Reset();
                this.matScal.RotateAt(-this.Prop.Angle, this.basPoints[0], MatrixOrder.Prepend);
                this.path.Transform(this.matScal);
                this.matScal.Reset();
                return true;
            }
            return false;
        }

        [ComVisible(false)]
        public override bool SetSize(float newX, float newY, int newZ, float newWidth, float newHeight, float newAngle, int pictWidth, int pictHeight, float pixelX, float pixelY, PointF centre)
        {
            if (base.SetSize(newX, newY, newZ, newWidth, newHeight, newAngle, pictWidth, pictHeight, pixelX, pixelY, centre))
            {
                this.path.AddEllipse(this.rect0);
                this.matScal.Reset();
                // This is the same rotation as in the angle-only overloads, but it pivots on the
                // caller's centre instead of basPoints[0].
                this.matScal.RotateAt(-this.Prop.Angle, centre, MatrixOrder.Prepend);
                this.path.Transform(this.matScal);
                this.matScal.Reset();
                return true;
            }
            return false;
        }

        [ComVisible(false)]
        public override bool SetSize(float newX, float newY, int newZ, float newWidth, float newHeight, float newAngle, int pictWidth, int pictHeight, float pixelX, float pixelY, PointF centre, float ratio, bool b)
        {
            if (base.SetSize(newX, newY, newZ, newWidth, newHeight, newAngle, pictWidth, pictHeight, pixelX, pixelY, centre, ratio, true))
            {
                this.path.AddEllipse(this.rect0);
                this.matScal.Reset();
                this.matScal.RotateAt(-this.Prop.Angle, centre, MatrixOrder.Prepend);
                this.path.Transform(this.matScal);
                this.matScal.Reset();
                return true;
            }
            return false;
        }

        [ComVisible(false)]
        public override bool SetSize(float newX, float newY, int newZ, float newWidth, float newHeight, float Angle1, float Angle2, int pictWidth, int pictHeight, float pixelX, float pixelY, PointF centre)
        {
            if (base.SetSize(newX, newY, newZ, newWidth, newHeight, Angle1, Angle2, pictWidth, pictHeight, pixelX, pixelY, centre))
            {
                this.path.AddEllipse(this.rect0);
                this.matScal.Reset();
                // Both rotations are prepended, so the later one acts first: points turn by
                // -Prop.Angle about basPoints[0], then by -Angle2 about centre. Swapping these
                // lines reverses that order and, with different pivots, places the ellipse
                // elsewhere.
                this.matScal.RotateAt(-Angle2, centre, MatrixOrder.Prepend);
                this.matScal.RotateAt(-this.Prop.Angle, this.basPoints[0], MatrixOrder.Prepend);
                this.path.Transform(this.matScal);
                this.matScal.Reset();
                return true;
            }
            return false;
        }

        [ComVisible(false)]
        public override void Draw(Graphics g, ref bool inp)
        {
            // There is no ellipse-specific drawing. The base draws the path built by SetSize, and
            // inp is passed through by reference so the base can update it.
            base.Draw(g, ref inp);
        }
    }
}
