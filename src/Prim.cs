/*
 * Keeps one rectangular editor shape in two coordinate systems: screen pixels (destPoints, rect0)
 * and picture units centred on the picture, with Y pointing up (Prop.X/Prop.Y/Width/Height). Each
 * SetSize overload takes a pixel or unit rectangle and clamps it to a minimum size. It rebuilds
 * the ten reference points, optionally rotates them, writes the matching unit values into Prop and
 * empties path. Draw and DrawObject then paint whatever path holds, with colours chosen from Prop.
 * GetCalcData reads three rotated corners back out in units, using the static picture size and
 * scale fields.
 */
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Runtime.InteropServices;

namespace D2Editor
{
 /// <summary>
 /// AutoDual gives COM clients a dual interface for this class. Members marked ComVisible(false)
 /// are left out of it, so COM sees Prop, destPoints, selected, the static fields and GetCalcData.
 /// </summary>
 [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    
    public class Prim 

    {
        /// <summary>
        /// Unit-space description of the shape. X and Y are the centre relative to the picture
        /// centre, with Y positive upwards; Width, Height and Angle are also stored here.
        /// </summary>
        [ComVisible(true)]
        public PrimProperties Prop;
        /// <summary>
        /// Ten pixel points after rotation. Indexes: 0 centre, 1 to 4 edge midpoints (smaller-Y
        /// edge, right, larger-Y edge, left), 5 to 8 corners clockwise from the smaller-X/smaller-Y
        /// corner, and 9 a point 20 pixels beyond the right midpoint.
        /// </summary>
        public PointF[] destPoints = new System.Drawing.PointF[10];
        /// <summary>
        /// The same ten points before any rotation. Each SetSize copies them from destPoints before
        /// rotating, so they keep the axis-aligned layout.
        /// </summary>
        [ComVisible(false)]
        public PointF[] basPoints = new System.Drawing.PointF[10];
        /// <summary>
        /// Unrotated pixel bounds from the last SetSize call.
        /// </summary>
        [ComVisible(false)]
        public RectangleF rect0 = new RectangleF();

        public bool selected;
        /// <summary>
        /// Scratch matrix used only inside the rotating SetSize overloads. It is reset before and
        /// after each use, so no transform carries over between calls.
        /// </summary>
        [ComVisible(false)]
        public Matrix matScal; 
        [ComVisible(false)]
        public PointF offSet;

        /// <summary>
        /// Geometry that Draw and DrawObject render. Every SetSize disposes it and leaves a new
        /// empty path.
        /// </summary>
        [ComVisible(false)]
        public GraphicsPath path = new GraphicsPath();

        /// <summary>
        /// Picture size in pixels and pixels-per-unit scale, shared by all instances. GetCalcData
        /// converts with these, so they must match the values passed to SetSize.
        /// </summary>
        public static int pictWidth, pictHeight;
        public static float pixelX, pixelY;

        /// <summary>
        /// Builds a 10 by 20 unit shape over a fixed pixel template 100 by 200 pixels wide,
        /// spanning X 20 to 120 and Y 80 to 280.
        /// </summary>
        public Prim()
        {
            Prop = new PrimProperties();
            Prop.Width = 10;
            Prop.Height = 20;
            // These numbers match the scaled constructor with pixelX = pixelY = 10 on a 500 by 500
            // picture. X = 2 + 5 - 25 = -18 and Y = 25 - (8 + 10) = 7, the centre (70, 180)
            // expressed in units.
            Prop.X = 2 + 0.5f * Prop.Width - 25.0f;
            Prop.Y = 25.0f - (8.0f + 0.5f * Prop.Height);
            // The template uses the same point order as SetSize: centre, edge midpoints, corners,
            // then the extra point 20 pixels above the top midpoint.
            destPoints[0] = new System.Drawing.PointF(70.0f, 180.0f);
            destPoints[1] = new System.Drawing.PointF(70.0f, 80.0f);
            destPoints[2] = new System.Drawing.PointF(120.0f, 180.0f);
            destPoints[3] = new System.Drawing.PointF(70.0f, 280.0f);
            destPoints[4] = new System.Drawing.PointF(20.0f, 180.0f);
            destPoints[5] = new System.Drawing.PointF(20.0f, 80.0f);
            destPoints[6] = new System.Drawing.PointF(120.0f, 80.0f);
            destPoints[7] = new System.Drawing.PointF(120.0f, 280.0f);
            destPoints[8] = new System.Drawing.PointF(20.0f, 280.0f);
            destPoints[9] = new System.Drawing.PointF(70.0f, 60.0f);
            // With no rotation, the base points equal the drawn points.
            for (int i = 0; i < 10; i++)
            {
                basPoints[i] = destPoints[i];
            }
            Prop.Angle = 0.0f;
            Prop.bGroup = false;
            Prop.Hollow = false;
            offSet = new PointF(0.0F, 0.0F);
            matScal = new Matrix();
            selected = false;
        }

        /// <summary>
        /// Same pixel template as the default constructor, but Prop is scaled by the given factors.
        /// The four parameters shadow the static fields of the same names, and this constructor
        /// does not assign those statics.
        /// </summary>
        public Prim(int pictWidth, int pictHeight, float pixelX, float pixelY)
        {
            Prop = new PrimProperties(pixelX,pixelY);
            Prop.Width = 100.0f/pixelX;
            Prop.Height = 200.0f/pixelY;
            // Converts the template's left edge (20 px) and top edge (80 px) to a unit centre.
            // With pictWidth 800 and pixelX 2: X = 10 + 25 - 200 = -165, the pixel centre 70
            // measured from 400 and divided by 2.
            Prop.X = 20.0f/pixelX + 0.5f * Prop.Width - 0.5f * pictWidth / pixelX;
            Prop.Y = 0.5f * pictHeight/pixelY - (80.0f/pixelY + 0.5f * Prop.Height);
            destPoints[0] = new System.Drawing.PointF(70.0f, 180.0f);
            destPoints[1] = new System.Drawing.PointF(70.0f, 80.0f);
            destPoints[2] = new System.Drawing.PointF(120.0f, 180.0f);
            destPoints[3] = new System.Drawing.PointF(70.0f, 280.0f);
            destPoints[4] = new System.Drawing.PointF(20.0f, 180.0f);
            destPoints[5] = new System.Drawing.PointF(20.0f, 80.0f);
            destPoints[6] = new System.Drawing.PointF(120.0f, 80.0f);
            destPoints[7] = new System.Drawing.PointF(120.0f, 280.0f);
            destPoints[8] = new System.Drawing.PointF(20.0f, 280.0f);
            destPoints[9] = new System.Drawing.PointF(70.0f, 60.0f);
            for (int i = 0; i < 10; i++)
            {
                basPoints[i] = destPoints[i];
            }
            Prop.Angle = 0.0f;
            Prop.bGroup = false;
            Prop.Hollow = false;
            offSet = new PointF(0.0F, 0.0F);
            matScal = new Matrix();
            selected = false;
        }
        
        ~Prim()
        {
        }
        [ComVisible(false)]
        public void GetCentre()
        { }

        /// <summary>
        /// Returns a fixed 5 whatever the shape's state.
        /// </summary>
        [ComVisible(false)]
        public float GetSize()
        {
            return 5.0f;
        }
        /// <summary>
        /// Pixel-input overload without rotation. If a width or height is under 1.5 units (1.5 *
        /// pixelX pixels), it reruns itself with that side raised to the minimum and returns false.
        /// The rerun has already applied the shape, so false only signals clamping.
        /// </summary>
        [ComVisible(false)]
        public virtual bool SetSize(float newX, float newY, float newWidth, float newHeight, int pictWidth, int pictHeight, float pixelX, float pixelY)
        {
            // The width is clamped first, and the rerun can clamp the height too. Example: pixelX
            // 2 and newWidth 2 < 3 reruns with width 3.
            if (newWidth < 1.5f * pixelX)
            {
                this.SetSize(newX, newY, 1.5f * pixelX, newHeight, pictWidth, pictHeight, pixelX, pixelY);
                return false;
            }
            if (newHeight < 1.5f * pixelY)
            {
                this.SetSize(newX, newY, newWidth, 1.5f * pixelY, pictWidth, pictHeight, pixelX, pixelY);
                return false;
            }
            // Pixel sizes become units by dividing by the scale.
            this.Prop.Width = newWidth / pixelX;
            this.Prop.Height = newHeight / pixelY;
            // Centre in units relative to the picture centre, with Y flipped. Example: pictWidth
            // 800, pixelX 2, newX 100, newWidth 40 gives Width 20 and X = 50 + 10 - 200 = -140,
            // i.e. (120 - 400) / 2.
            this.Prop.X = newX / pixelX + 0.5f * Prop.Width - 0.5f * pictWidth / pixelX;
            this.Prop.Y = 0.5f * pictHeight / pixelY - (newY / pixelY + 0.5f * Prop.Height);
            rect0.X = newX;
            rect0.Y = newY;
            rect0.Width = newWidth;
            rect0.Height = newHeight;

            // Pixel Y grows downwards, so newY is the upper edge on screen and newY + newHeight
            // the lower one.
            destPoints[0].X = newX + 0.5f * newWidth;
            destPoints[0].Y = newY + 0.5f * newHeight;

            destPoints[1].X = newX + 0.5f * newWidth;
            destPoints[1].Y = newY;

            destPoints[2].X = newX + newWidth;
            destPoints[2].Y = newY + 0.5f * newHeight;

            destPoints[3].X = newX + 0.5f * newWidth;
            destPoints[3].Y = newY + newHeight;

            destPoints[4].X = newX;
            destPoints[4].Y = newY + 0.5f * newHeight;

            destPoints[5].X = newX;
            destPoints[5].Y = newY;

            destPoints[6].X = newX + newWidth;
            destPoints[6].Y = newY;

            destPoints[7].X = newX + newWidth;
            destPoints[7].Y = newY + newHeight;

            destPoints[8].X = newX;
            destPoints[8].Y = newY + newHeight;

            // Point 9 sits 20 pixels to the right of the right-edge midpoint.
            destPoints[9].X = newX + newWidth + 20.0f;
            destPoints[9].Y = newY + 0.5f * newHeight;

            // Copies the points before any rotation so basPoints stays axis-aligned.
            for (int i = 0; i < 10; i++)
            {
                basPoints[i] = destPoints[i];
            }
            // Old geometry is released and replaced with an empty path, so path never shows the
            // previous size.
            path.Dispose();
            path = new GraphicsPath();
            return true;
        }
        /// <summary>
        /// Unit-input overload: newWidth and newHeight are in units, while newX and newY stay in
        /// pixels. The minimum is 1.5 units, and ratio is the height-to-width ratio the clamped
        /// size keeps.
        /// </summary>
        [ComVisible(false)]
        public virtual bool SetSize(float newX, float newY, float newWidth, float newHeight, int pictWidth, int pictHeight, float pixelX, float pixelY, float ratio, bool b)
        {
            // When ratio < 1, the first rerun's height 1.5 * ratio is still under 1.5, so a second
            // rerun uses width 1.5 / ratio and height 1.5. Example: ratio 0.5 ends at width 3,
            // height 1.5.
            if (newWidth < 1.5f)
            {
                this.SetSize(newX, newY, 1.5f, 1.5f * ratio, pictWidth, pictHeight, pixelX, pixelY, ratio,true);
                return false;
            }
            if (newHeight < 1.5f)
            {
                this.SetSize(newX, newY, 1.5f / ratio, 1.5f, pictWidth, pictHeight, pixelX, pixelY, ratio,true);
                return false;
            }
            // Sizes are already in units, so they are stored as given. The centre calculation
            // converts only newX and newY.
            this.Prop.Width = newWidth;
            this.Prop.Height = newHeight;
            this.Prop.X = newX / pixelX + 0.5f * Prop.Width - 0.5f * pictWidth / pixelX;
            this.Prop.Y = 0.5f * pictHeight / pixelY - (newY / pixelY + 0.5f * Prop.Height);
            rect0.X = newX;
            rect0.Y = newY;
            // Units are turned back into pixels for the bounds and every point below.
            rect0.Width = newWidth * pixelX;
            rect0.Height = newHeight * pixelY;

            destPoints[0].X = newX + 0.5f * newWidth * pixelX;
            destPoints[0].Y = newY + 0.5f * newHeight * pixelY;

            destPoints[1].X = newX + 0.5f * newWidth * pixelX;
            destPoints[1].Y = newY;

            destPoints[2].X = newX + newWidth * pixelX;
            destPoints[2].Y = newY + 0.5f * newHeight * pixelY;

            destPoints[3].X = newX + 0.5f * newWidth * pixelX;
            destPoints[3].Y = newY + newHeight * pixelY;

            destPoints[4].X = newX;
            destPoints[4].Y = newY + 0.5f * newHeight * pixelY;

            destPoints[5].X = newX;
            destPoints[5].Y = newY;

            destPoints[6].X = newX + newWidth * pixelX;
            destPoints[6].Y = newY;

            destPoints[7].X = newX + newWidth * pixelX;
            destPoints[7].Y = newY + newHeight * pixelY;

            destPoints[8].X = newX;
            destPoints[8].Y = newY + newHeight * pixelY;

            destPoints[9].X = newX + newWidth * pixelX + 20.0f;
            destPoints[9].Y = newY + 0.5f * newHeight * pixelY;

            for (int i = 0; i < 10; i++)
            {
                basPoints[i] = destPoints[i];
            }
            path.Dispose();
            path = new GraphicsPath();
            return true;
        }

        /// <summary>
        /// Rotating pixel overload. It builds the axis-aligned points, then rotates destPoints by
        /// the angle about point 0. Prop.X and Prop.Y are computed from the rotated centre.
        /// </summary>
        [ComVisible(false)]
        public virtual bool SetSize(float newX, float newY, float newWidth, float newHeight, float newAngle, int pictWidth, int pictHeight, float pixelX, float pixelY)
        {

            if (newWidth < 1.5f * pixelX)
            {
                this.SetSize(newX, newY, 1.5f * pixelX, newHeight, newAngle, pictWidth, pictHeight, pixelX, pixelY);
                return false;
            }
            if (newHeight < 1.5f * pixelY)
            {
                this.SetSize(newX, newY, newWidth, 1.5f * pixelY, newAngle, pictWidth, pictHeight, pixelX, pixelY);
                return false;
            }
            this.Prop.Width = newWidth / pixelX;
            this.Prop.Height = newHeight / pixelY;

            rect0.X = newX;
            rect0.Y = newY;
            rect0.Width = newWidth;
            rect0.Height = newHeight;

            destPoints[0].X = newX + 0.5f * newWidth;
            destPoints[0].Y = newY + 0.5f * newHeight;

            destPoints[1].X = newX + 0.5f * newWidth;
            destPoints[1].Y = newY;

            destPoints[2].X = newX + newWidth;
            destPoints[2].Y = newY + 0.5f * newHeight;

            destPoints[3].X = newX + 0.5f * newWidth;
            destPoints[3].Y = newY + newHeight;

            destPoints[4].X = newX;
            destPoints[4].Y = newY + 0.5f * newHeight;

            destPoints[5].X = newX;
            destPoints[5].Y = newY;

            destPoints[6].X = newX + newWidth;
            destPoints[6].Y = newY;

            destPoints[7].X = newX + newWidth;
            destPoints[7].Y = newY + newHeight;

            destPoints[8].X = newX;
            destPoints[8].Y = newY + newHeight;

            destPoints[9].X = newX + newWidth + 20.0f;
            destPoints[9].Y = newY + 0.5f * newHeight;

            for (int i = 0; i < 10; i++)
            {
                basPoints[i] = destPoints[i];
            }

            // Prop.Angle must be set before the rotation below, which reads it.
            this.Prop.Angle = newAngle;

            matScal.Reset();
            // GDI+ angles are in degrees and positive turns clockwise on a Y-down screen, so the
            // negation makes a positive Prop.Angle turn counter-clockwise on screen. basPoints
            // keeps the unrotated copy.
            matScal.RotateAt(-Prop.Angle, basPoints[0], MatrixOrder.Prepend);
            matScal.TransformPoints(destPoints);
            matScal.Reset();

            // Rotating about point 0 leaves it fixed, so this equals the centre from the unrotated
            // rectangle.
            this.Prop.X = destPoints[0].X / pixelX - 0.5f * pictWidth / pixelX;
            this.Prop.Y = 0.5f * pictHeight / pixelY - destPoints[0].Y / pixelY;

            path.Dispose();
            path = new GraphicsPath();

            return true;
        }
        /// <summary>
        /// Unit-input counterpart of the rotating overload, with the same 1.5-unit clamping and
        /// ratio reruns. Width and height are multiplied by the scale to place the points.
        /// </summary>
        [ComVisible(false)]
        public virtual bool SetSize(float newX, float newY, float newWidth, float newHeight, float newAngle, int pictWidth, int pictHeight, float pixelX, float pixelY, float ratio, bool b)
        {

            // Reruns keep the angle, so a clamped shape is still rotated.
            if (newWidth < 1.5f)
            {
                this.SetSize(newX, newY, 1.5f, 1.5f * ratio, newAngle, pictWidth, pictHeight, pixelX, pixelY, ratio, true);
                return false;
            }
            if (newHeight < 1.5f)
            {
                this.SetSize(newX, newY, 1.5f / ratio, 1.5f, newAngle, pictWidth, pictHeight, pixelX, pixelY, ratio, true);
                return false;
            }
            this.Prop.Width = newWidth;
            this.Prop.Height = newHeight;

            rect0.X = newX;
            rect0.Y = newY;
            rect0.Width = newWidth * pixelX;
            rect0.Height = newHeight * pixelY;

            destPoints[0].X = newX + 0.5f * newWidth * pixelX;
            destPoints[0].Y = newY + 0.5f * newHeight * pixelY;

            destPoints[1].X = newX + 0.5f * newWidth * pixelX;
            destPoints[1].Y = newY;

            destPoints[2].X = newX + newWidth * pixelX;
            destPoints[2].Y = newY + 0.5f * newHeight * pixelY;

            destPoints[3].X = newX + 0.5f * newWidth * pixelX;
            destPoints[3].Y = newY + newHeight * pixelY;

            destPoints[4].X = newX;
            destPoints[4].Y = newY + 0.5f * newHeight * pixelY;

            destPoints[5].X = newX;
            destPoints[5].Y = newY;

            destPoints[6].X = newX + newWidth * pixelX;
            destPoints[6].Y = newY;

            destPoints[7].X = newX + newWidth * pixelX;
            destPoints[7].Y = newY + newHeight * pixelY;

            destPoints[8].X = newX;
            destPoints[8].Y = newY + newHeight * pixelY;

            destPoints[9].X = newX + newWidth * pixelX + 20.0f;
            destPoints[9].Y = newY + 0.5f * newHeight * pixelY;

            for (int i = 0; i < 10; i++)
            {
                basPoints[i] = destPoints[i];
            }

            this.Prop.Angle = newAngle;

            matScal.Reset();
            matScal.RotateAt(-Prop.Angle, basPoints[0], MatrixOrder.Prepend);
            matScal.TransformPoints(destPoints);
            matScal.Reset();

            this.Prop.X = destPoints[0].X / pixelX - 0.5f * pictWidth / pixelX;
            this.Prop.Y = 0.5f * pictHeight / pixelY - destPoints[0].Y / pixelY;

            path.Dispose();
            path = new GraphicsPath();

            return true;
        }
        /// <summary>
        /// Rotates about the shape's own centre like the overload above. Here Prop.X and Prop.Y are
        /// set before rotating, which gives the same result because point 0 does not move.
        /// </summary>
        [ComVisible(false)]
        public virtual bool SetSize(float newX, float newY, int newZ, float newWidth, float newHeight, float newAngle, int pictWidth, int pictHeight, float pixelX, float pixelY)
        {

            if (newWidth < 1.5f * pixelX)
            {
                this.SetSize(newX, newY, newZ, 1.5f * pixelX, newHeight, newAngle, pictWidth, pictHeight, pixelX, pixelY);
                return false;
            }
            if (newHeight < 1.5f * pixelY)
            {
                this.SetSize(newX, newY, newZ, newWidth, 1.5f * pixelY, newAngle, pictWidth, pictHeight, pixelX, pixelY);
                return false;
            }
            this.Prop.Width = newWidth / pixelX;
            this.Prop.Height = newHeight / pixelY;
            this.Prop.X = newX / pixelX + 0.5f * Prop.Width - 0.5f * pictWidth / pixelX;
            this.Prop.Y = 0.5f * pictHeight / pixelY - (newY / pixelY + 0.5f * Prop.Height);
            rect0.X = newX;
            rect0.Y = newY;
            rect0.Width = newWidth;
            rect0.Height = newHeight;

            destPoints[0].X = newX + 0.5f * newWidth;
            destPoints[0].Y = newY + 0.5f * newHeight;

            destPoints[1].X = newX + 0.5f * newWidth;
            destPoints[1].Y = newY;

            destPoints[2].X = newX + newWidth;
            destPoints[2].Y = newY + 0.5f * newHeight;

            destPoints[3].X = newX + 0.5f * newWidth;
            destPoints[3].Y = newY + newHeight;

            destPoints[4].X = newX;
            destPoints[4].Y = newY + 0.5f * newHeight;

            destPoints[5].X = newX;
            destPoints[5].Y = newY;

            destPoints[6].X = newX + newWidth;
            destPoints[6].Y = newY;

            destPoints[7].X = newX + newWidth;
            destPoints[7].Y = newY + newHeight;

            destPoints[8].X = newX;
            destPoints[8].Y = newY + newHeight;

            destPoints[9].X = newX + newWidth + 20.0f;
            destPoints[9].Y = newY + 0.5f * newHeight;

            for (int i = 0; i < 10; i++)
            {
                basPoints[i] = destPoints[i];
            }

            // The angle is stored before the matrix reads Prop.Angle below.
            this.Prop.Angle = newAngle;

            matScal.Reset();
            matScal.RotateAt(-Prop.Angle, basPoints[0], MatrixOrder.Prepend);
            matScal.TransformPoints(destPoints);
            matScal.Reset();

            path.Dispose();
            path = new GraphicsPath();

            return true;
        }
        /// <summary>
        /// Rotates about an external point such as a group centre instead of the shape's own
        /// centre. The shape's centre therefore moves, and Prop.X and Prop.Y follow it.
        /// </summary>
        [ComVisible(false)]
        public virtual bool SetSize(float newX, float newY, int newZ, float newWidth, float newHeight, float newAngle, int pictWidth, int pictHeight, float pixelX, float pixelY, PointF centre)
        {

            if (newWidth < 1.5f * pixelX)
            {
                this.SetSize(newX, newY, newZ, 1.5f * pixelX, newHeight, newAngle, pictWidth, pictHeight, pixelX, pixelY, centre);
                return false;
            }
            if (newHeight < 1.5f * pixelY)
            {
                this.SetSize(newX, newY, newZ, newWidth, 1.5f * pixelY, newAngle, pictWidth, pictHeight, pixelX, pixelY, centre);
                return false;
            }
            this.Prop.Width = newWidth / pixelX;
            this.Prop.Height = newHeight / pixelY;

            rect0.X = newX;
            rect0.Y = newY;
            rect0.Width = newWidth;
            rect0.Height = newHeight;

            destPoints[0].X = newX + 0.5f * newWidth;
            destPoints[0].Y = newY + 0.5f * newHeight;

            destPoints[1].X = newX + 0.5f * newWidth;
            destPoints[1].Y = newY;

            destPoints[2].X = newX + newWidth;
            destPoints[2].Y = newY + 0.5f * newHeight;

            destPoints[3].X = newX + 0.5f * newWidth;
            destPoints[3].Y = newY + newHeight;

            destPoints[4].X = newX;
            destPoints[4].Y = newY + 0.5f * newHeight;

            destPoints[5].X = newX;
            destPoints[5].Y = newY;

            destPoints[6].X = newX + newWidth;
            destPoints[6].Y = newY;

            destPoints[7].X = newX + newWidth;
            destPoints[7].Y = newY + newHeight;

            destPoints[8].X = newX;
            destPoints[8].Y = newY + newHeight;

            destPoints[9].X = newX + newWidth + 20.0f;
            destPoints[9].Y = newY + 0.5f * newHeight;

            for (int i = 0; i < 10; i++)
            {
                basPoints[i] = destPoints[i];
            }

            this.Prop.Angle = newAngle;

            matScal.Reset();
            // Only destPoints are rotated. basPoints and rect0 keep the unrotated rectangle at its
            // original place.
            matScal.RotateAt(-Prop.Angle, centre, MatrixOrder.Prepend);
            matScal.TransformPoints(destPoints);
            matScal.Reset();

            // Prop takes the centre after rotation about the external point, so it differs from
            // the rect0 centre unless the angle is zero or centre equals point 0.
            this.Prop.X = destPoints[0].X / pixelX - 0.5f * pictWidth / pixelX;
            this.Prop.Y = 0.5f * pictHeight / pixelY - destPoints[0].Y / pixelY;

            path.Dispose();
            path = new GraphicsPath();

            return true;
        }
        /// <summary>
        /// Unit-input version of the external-centre rotation, with the same 1.5-unit minimum and
        /// ratio-preserving reruns as the other ratio overloads.
        /// </summary>
        [ComVisible(false)]
        public virtual bool SetSize(float newX, float newY, int newZ, float newWidth, float newHeight, float newAngle, int pictWidth, int pictHeight, float pixelX, float pixelY, PointF centre, float ratio, bool b)
        {

            if (newWidth < 1.5f)
            {
                this.SetSize(newX, newY, newZ, 1.5f, 1.5f * ratio, newAngle, pictWidth, pictHeight, pixelX, pixelY, centre, ratio, true);
                return false;
            }
            if (newHeight < 1.5f)
            {
                this.SetSize(newX, newY, newZ, 1.5f / ratio, 1.5f, newAngle, pictWidth, pictHeight, pixelX, pixelY, centre, ratio, true);
                return false;
            }
            this.Prop.Width = newWidth;
            this.Prop.Height = newHeight;

            rect0.X = newX;
            rect0.Y = newY;
            rect0.Width = newWidth * pixelX;
            rect0.Height = newHeight * pixelY;

            destPoints[0].X = newX + 0.5f * newWidth * pixelX;
            destPoints[0].Y = newY + 0.5f * newHeight * pixelY;

            destPoints[1].X = newX + 0.5f * newWidth * pixelX;
            destPoints[1].Y = newY;

            destPoints[2].X = newX + newWidth * pixelX;
            destPoints[2].Y = newY + 0.5f * newHeight * pixelY;

            destPoints[3].X = newX + 0.5f * newWidth * pixelX;
            destPoints[3].Y = newY + newHeight * pixelY;

            destPoints[4].X = newX;
            destPoints[4].Y = newY + 0.5f * newHeight * pixelY;

            destPoints[5].X = newX;
            destPoints[5].Y = newY;

            destPoints[6].X = newX + newWidth * pixelX;
            destPoints[6].Y = newY;

            destPoints[7].X = newX + newWidth * pixelX;
            destPoints[7].Y = newY + newHeight * pixelY;

            destPoints[8].X = newX;
            destPoints[8].Y = newY + newHeight * pixelY;

            destPoints[9].X = newX + newWidth * pixelX + 20.0f;
            destPoints[9].Y = newY + 0.5f * newHeight * pixelY;

            for (int i = 0; i < 10; i++)
            {
                basPoints[i] = destPoints[i];
            }

            this.Prop.Angle = newAngle;

            matScal.Reset();
            matScal.RotateAt(-Prop.Angle, centre, MatrixOrder.Prepend);
            matScal.TransformPoints(destPoints);
            matScal.Reset();

            this.Prop.X = destPoints[0].X / pixelX - 0.5f * pictWidth / pixelX;
            this.Prop.Y = 0.5f * pictHeight / pixelY - destPoints[0].Y / pixelY;

            path.Dispose();
            path = new GraphicsPath();

            return true;
        }
        /// <summary>
        /// Applies two rotations. Angle1 turns the shape about its own centre, and Angle2 turns the
        /// result about an external centre. Only Angle1 is stored in Prop.Angle.
        /// </summary>
        [ComVisible(false)]
        public virtual bool SetSize(float newX, float newY, int newZ, float newWidth, float newHeight, float Angle1, float Angle2, int pictWidth, int pictHeight, float pixelX, float pixelY, PointF centre)
        {

            if (newWidth < 1.5f * pixelX)
            {
                this.SetSize(newX, newY, newZ, 1.5f * pixelX, newHeight, Angle1, Angle2, pictWidth, pictHeight, pixelX, pixelY, centre);
                return false;
            }
            if (newHeight < 1.5f * pixelY)
            {
                this.SetSize(newX, newY, newZ, newWidth, 1.5f * pixelY, Angle1, Angle2, pictWidth, pictHeight, pixelX, pixelY, centre);
                return false;
            }
            this.Prop.Width = newWidth / pixelX;
            this.Prop.Height = newHeight / pixelY;

            rect0.X = newX;
            rect0.Y = newY;
            rect0.Width = newWidth;
            rect0.Height = newHeight;

            destPoints[0].X = newX + 0.5f * newWidth;
            destPoints[0].Y = newY + 0.5f * newHeight;

            destPoints[1].X = newX + 0.5f * newWidth;
            destPoints[1].Y = newY;

            destPoints[2].X = newX + newWidth;
            destPoints[2].Y = newY + 0.5f * newHeight;

            destPoints[3].X = newX + 0.5f * newWidth;
            destPoints[3].Y = newY + newHeight;

            destPoints[4].X = newX;
            destPoints[4].Y = newY + 0.5f * newHeight;

            destPoints[5].X = newX;
            destPoints[5].Y = newY;

            destPoints[6].X = newX + newWidth;
            destPoints[6].Y = newY;

            destPoints[7].X = newX + newWidth;
            destPoints[7].Y = newY + newHeight;

            destPoints[8].X = newX;
            destPoints[8].Y = newY + newHeight;

            destPoints[9].X = newX + newWidth + 20.0f;
            destPoints[9].Y = newY + 0.5f * newHeight;

            for (int i = 0; i < 10; i++)
            {
                basPoints[i] = destPoints[i];
            }

            this.Prop.Angle = Angle1;

            // With MatrixOrder.Prepend, the transform added last is applied to the points first.
            // So points turn by Angle1 about point 0 first, then by Angle2 about centre.
            matScal.Reset();
            matScal.RotateAt(-Angle2, centre, MatrixOrder.Prepend);
            matScal.RotateAt(-Prop.Angle, basPoints[0], MatrixOrder.Prepend);
            matScal.TransformPoints(destPoints);
            matScal.Reset();

            // The centre comes from the point after both rotations, so Angle2 moves it and Angle1
            // does not.
            this.Prop.X = destPoints[0].X / pixelX - 0.5f * pictWidth / pixelX;
            this.Prop.Y = 0.5f * pictHeight / pixelY - destPoints[0].Y / pixelY;

            path.Dispose();
            path = new GraphicsPath();

            return true;
        }
        /// <summary>
        /// Paints the current path. Selection overrides the type colours. Otherwise the fill
        /// depends on TypeObject and on Active matching its on value, and inactive shapes are gray.
        /// The pen is always navy, 1 pixel.
        /// </summary>
        [ComVisible(false)]
        public virtual void Draw(Graphics g, ref bool inp)
        {
            Pen myPen;
            SolidBrush myBrush;

            // Each branch creates its own pen and brush, and both are disposed at the end.
            if (selected == true)
            {
                myPen = new Pen(Color.Navy, 1);
                myBrush = new SolidBrush(Color.Aqua);

            }
            else
                if (Prop.TypeObject == "Проезжая часть")
                {
                    if (Prop.Active == "Включено")
                    {
                        myPen = new Pen(Color.Navy, 1);
                        myBrush = new SolidBrush(Color.Black);
                    }
                    else
                    {
                        myPen = new Pen(Color.Navy, 1);
                        myBrush = new SolidBrush(Color.Gray);
                    }
                }
                else
                    if (Prop.TypeObject == "Тротуар")
                    {
                        if (Prop.Active == "Включено")
                        {
                            myPen = new Pen(Color.Navy, 1);
                            myBrush = new SolidBrush(Color.Teal);
                        }
                        else
                        {
                            myPen = new Pen(Color.Navy, 1);
                            myBrush = new SolidBrush(Color.Gray);
                        }
                    }
                    else if (Prop.Active == "Включено")
                    {
                        myPen = new Pen(Color.Navy, 1);
                        myBrush = new SolidBrush(Color.White);
                    }
                    else
                    {
                        myPen = new Pen(Color.Navy, 1);
                        myBrush = new SolidBrush(Color.Gray);
                    }

            // Group membership replaces the pen with a 2-pixel fuchsia one. The first pen is
            // disposed before it is overwritten.
            if (Prop.bGroup == true)
            {
                myPen.Dispose();
                myPen = new Pen(Color.Fuchsia, 2);
            }
            // Hollow shapes draw only a dashed outline with no fill. Solid shapes fill first so
            // the outline stays on top.
            if (Prop.Hollow == true)
            {
                myPen.DashStyle = DashStyle.Dash;
                g.DrawPath(myPen, path);
            }
            else
            {
                g.FillPath(myBrush, path);
                g.DrawPath(myPen, path);
            }
            myPen.Dispose();

            myBrush.Dispose();
        }

        /// <summary>
        /// Fills the path without an outline, using the same type and activity colours as Draw but
        /// no selection or group styling. Any case that matches no rule keeps the initial white
        /// brush.
        /// </summary>
        [ComVisible(false)]
        public void DrawObject(Graphics g)
        {
            SolidBrush myBrush;

            myBrush = new SolidBrush(Color.White);
            if (Prop.TypeObject == "Проезжая часть")
            {
                if (Prop.Active == "Включено")
                    myBrush = new SolidBrush(Color.Black);
            }
            else if (Prop.TypeObject == "Тротуар")
            {
                if (Prop.Active == "Включено")
                    myBrush = new SolidBrush(Color.Teal);
            }
            else if (Prop.Active == "Включено")
                myBrush = new SolidBrush(Color.White);


            g.FillPath(myBrush, path);
            myBrush.Dispose();
        }
        [ComVisible(false)]
        public void AddToPath()
        {
            
        }


        /// <summary>
        /// Returns three rotated corners in picture units with Y up: 5 (smaller X, smaller Y), 8
        /// and 7. All three take Prop.Z, which gives two edges that span the shape's plane.
        /// </summary>
        public virtual void GetCalcData(ref float x1,ref float y1, ref float z1, ref float x2,ref float y2,ref float z2, ref float x3,ref float y3,ref float z3)
        {
            
            // Uses the static scale and picture size, not values passed to SetSize. Example: pixel
            // x 120, pictWidth 800 and pixelX 2 give 60 - 200 = -140.
            x1 = destPoints[5].X / pixelX - 0.5f * pictWidth / pixelX;
            y1 = 0.5f * pictHeight / pixelY - destPoints[5].Y / pixelY;
            z1 = Prop.Z;

            x2 = destPoints[8].X / pixelX - 0.5f * pictWidth / pixelX;
            y2 = 0.5f * pictHeight / pixelY - destPoints[8].Y / pixelY;
            z2 = Prop.Z;

            x3 = destPoints[7].X / pixelX - 0.5f * pictWidth / pixelX;
            y3 = 0.5f * pictHeight / pixelY - destPoints[7].Y / pixelY;
            z3 = Prop.Z;
        }


    }
}
