/*
 * Trian is a Prim whose outline is a right triangle on three corners of rect0. For rect0 spanning
 * x 330..370 and y 180..220, Corners gives (330; 180), (330; 220) and (370; 220), so the right
 * angle sits at the screen's lower left. Each SetSize override runs the Prim base first and
 * rebuilds the outline only when the base returns true. The overloads with an angle then turn the
 * whole path through matScal, which is reset before and after use. Only the outline differs from
 * Rect: the sizing and turning steps are the same.
 */
namespace D2Editor
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.InteropServices;

    // примитив прямоугольный треугольник на углах 5, 8 и 7 прямоугольника rect0
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Trian : Prim
    {
        /// <summary>
        /// The shape matches the sized constructor at a 500 by 500 picture and 10 pixels per metre,
        /// where 5 × 10 = 50.
        /// </summary>
        public Trian()
        {
            this.Prop.typeGeom = "Треугольник";
            this.path.AddPolygon(this.Corners());
            this.SetSize(50f, 120f, 50f, 50f, 500, 500, 10f, 10f);
        }

        /// <summary>
        /// The default size is five pixel steps each way, so the triangle's two legs have length 5
        /// × pixelX and 5 × pixelY.
        /// </summary>
        public Trian(int pictWidth, int pictHeight, float pixelX, float pixelY) : base(pictWidth, pictHeight, pixelX, pixelY)
        {
            this.Prop.typeGeom = "Треугольник";
            this.path.AddPolygon(this.Corners());
            this.SetSize(50f, 120f, 5f * pixelX, 5f * pixelY, pictWidth, pictHeight, pixelX, pixelY);
        }

        ~Trian()
        { }

        [ComVisible(false)]
        public override bool SetSize(float newX, float newY, float newWidth, float newHeight, int pictWidth, int pictHeight, float pixelX, float pixelY)
        {
            // When the base refuses the new geometry, the triangle path is left unchanged and
            // false goes back to the caller.
            if (base.SetSize(newX, newY, newWidth, newHeight, pictWidth, pictHeight, pixelX, pixelY))
            {
                this.path.AddPolygon(this.Corners());
                return true;
            }
            return false;
        }

        [ComVisible(false)]
        public override bool SetSize(float newX, float newY, float newWidth, float newHeight, int pictWidth, int pictHeight, float pixelX, float pixelY, float ratio, bool b)
        {
            if (base.SetSize(newX, newY, newWidth, newHeight, pictWidth, pictHeight, pixelX, pixelY, ratio, true))
            {
                this.path.AddPolygon(this.Corners());
                return true;
            }
            return false;
        }

        [ComVisible(false)]
        public override bool SetSize(float newX, float newY, float newWidth, float newHeight, float newAngle, int pictWidth, int pictHeight, float pixelX, float pixelY)
        {
            if (base.SetSize(newX, newY, newWidth, newHeight, newAngle, pictWidth, pictHeight, pixelX, pixelY))
            {
                // The polygon is taken from rect0 as the base left it, so the corner points are
                // computed unturned and the turn follows as a separate step.
                this.path.AddPolygon(this.Corners());
                this.matScal.Reset();
                // The angle is negated for RotateAt because screen Y points down. A positive
                // Prop.Angle therefore turns the triangle counterclockwise on screen about
                // basPoints[0].
                this.matScal.RotateAt(-this.Prop.Angle, this.basPoints[0], MatrixOrder.Prepend);
                this.path.Transform(this.matScal);
                // Clearing matScal here means the next overload that prepends to it does not also
                // pick up this turn.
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
                this.path.AddPolygon(this.Corners());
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
                this.path.AddPolygon(this.Corners());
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
                this.path.AddPolygon(this.Corners());
                this.matScal.Reset();
                // Here the pivot is the given centre, so the triangle's reference point moves on a
                // circle around it instead of staying fixed.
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
                this.path.AddPolygon(this.Corners());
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
                this.path.AddPolygon(this.Corners());
                this.matScal.Reset();
                // With Prepend, the rotation added second is applied to points first: the triangle
                // turns by its own angle about basPoints[0], then by Angle2 about centre.
                this.matScal.RotateAt(-Angle2, centre, MatrixOrder.Prepend);
                this.matScal.RotateAt(-this.Prop.Angle, this.basPoints[0], MatrixOrder.Prepend);
                this.path.Transform(this.matScal);
                this.matScal.Reset();
                return true;
            }
            return false;
        }

        // вершины треугольника: левый верхний, левый нижний и правый нижний углы rect0
        private PointF[] Corners()
        {
            // Corners reads only rect0, so it must run after the base has updated rect0 for the
            // new size. The right angle is at the shared second point (Left; Bottom), and the two
            // legs are rect0's height and width.
            return new PointF[] { new PointF(this.rect0.Left, this.rect0.Top), new PointF(this.rect0.Left, this.rect0.Bottom), new PointF(this.rect0.Right, this.rect0.Bottom) };
        }

        [ComVisible(false)]
        public override void Draw(Graphics g, ref bool inp)
        {
            base.Draw(g, ref inp);
        }
    }
}
