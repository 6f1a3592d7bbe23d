/*
 * An editor window for a list of shapes drawn over a metre grid. The caller's shape list, the
 * picture size in pixels and the pixels-per-metre scale come in through the constructor. Shapes
 * are dragged in from three palette labels, then selected, moved, resized and rotated with the
 * mouse, the arrow keys or the property grid. Several shapes can be grouped under one hollow
 * bounding rectangle that moves and rotates them together, and shapes or groups can be copied and
 * pasted. A view mode rebuilds road and pavement regions and can turn the drawing into a boolean
 * mask. The mouse, menu and key handlers share the selection, the group, the pivot and the last
 * mouse positions, and every edit ends by invalidating the picture box so that Paint redraws it
 * and rebinds the property grid.
 */
#define TRACE

using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace D2Editor
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set at the start of each paint to that event's Graphics. WinForms only guarantees that
        /// object for the duration of the Paint handler, so nothing outside pictureBox1_Paint and
        /// the DrawGrid call it makes should rely on it.
        /// </summary>
        private System.Drawing.Graphics g;
        
        /// <summary>
        /// Picture-box pixel position of the last left press or drag step. Body drags add the
        /// change since this point, and a paste chosen from the Edit menu or the toolbar centres
        /// the pasted shape here.
        /// </summary>
        private System.Drawing.Point oldMouse=default(System.Drawing.Point);
        /// <summary>
        /// Pixel position of the right click that opened the context menu. Pasting from that menu
        /// centres the shape at this point rather than at the current cursor.
        /// </summary>
        private System.Drawing.Point oldMouseRight=default(System.Drawing.Point);

        /// <summary>
        /// Height divided by width of the selected shape, taken when it is selected or after an
        /// edge drag. The corner handles 5 to 8 scale height by this value so that proportions
        /// hold. A shape 4 m wide and 2 m high gives 0.5, so a corner step of 1.0 m in width
        /// changes height by 0.5 m.
        /// </summary>
        private float ratio;
        /// <summary>
        /// True when the last left press landed on a handle rather than on a shape body. MouseMove
        /// then resizes or rotates instead of moving the shape.
        /// </summary>
        private bool inPoint=false;
        /// <summary>
        /// Position in destPoints of the handle that was pressed. Index 9 rotates, 1 to 4 drag
        /// single edges, 5 to 8 drag corners, and 0 does nothing.
        /// </summary>
        private int pointIndex;
        /// <summary>
        /// Pivot in pixels for rotated resizing and for group rotation. It is reset to the selected
        /// shape's basPoints[0] after most geometry changes.
        /// </summary>
        private System.Drawing.PointF centre=default(System.Drawing.PointF);

        /// <summary>
        /// Set by a left press in edit mode and cleared by any mouse-up. While it is false,
        /// MouseMove only changes the cursor, so a right press never starts a drag.
        /// </summary>
        private bool mouseDown=false;
        /// <summary>
        /// Passed by reference into each shape's Draw call during edit-mode painting. No other code
        /// in this class reads it.
        /// </summary>
        public bool inp=false;
        /// <summary>
        /// Read by the caller after the form closes: 1 when the user answered Yes to the save
        /// prompt, 0 otherwise.
        /// </summary>
        public int Result=0;
        /// <summary>
        /// Set by any mouse press on the picture, even one that changes nothing. It decides whether
        /// closing asks about saving. Drag-drops, key moves and menu commands do not set it.
        /// </summary>
        private bool bChanged=false;
        /// <summary>
        /// Shapes in drawing order, where a later entry is painted on top. AddToList,
        /// RemoveFromList, ReorderList and the step commands keep every shape's Prop.Z equal to its
        /// index. When the caller passes a list, this is that same object, so every edit here
        /// changes the caller's list.
        /// </summary>
        public ArrayList ar;
        /// <summary>
        /// The shape or group bound being edited. Paint shows its Prop in the property grid, and
        /// null shows primProp instead.
        /// </summary>
        private Prim Selected=null;

        /// <summary>
        /// Set while Shift is held. The next left press adds the shape under the cursor to the
        /// group instead of selecting it. That press or releasing Shift clears it.
        /// </summary>
        private bool bGroup=false;
        /// <summary>
        /// Set by Alt. The next left press ungroups whatever was selected before that press,
        /// because LeftButtonDown returns before it changes the selection.
        /// </summary>
        private bool bUnGroup=false;
        /// <summary>
        /// Members of the one current group, with groupBound as the last element. Each regroup
        /// removes the bound and appends a recomputed one, and paste reads the last entry of the
        /// copied list as the bound.
        /// </summary>
        public ArrayList Group;
        /// <summary>
        /// Detached copies of the group members and bound made by Copy. A group paste builds new
        /// shapes from these, so later edits to the live group do not change what is pasted.
        /// </summary>
        private ArrayList GroupTemp= new ArrayList();
        /// <summary>
        /// Hollow rectangle that encloses the group. It sits in ar with bGroup and Hollow set.
        /// Selecting it and dragging the body or the rotation handle moves or rotates every member.
        /// </summary>
        public Prim groupBound;

        /// <summary>
        /// Built by MakePath from the active shapes and disposed before each rebuild. They stay
        /// null until MakePath runs with a non-empty list.
        /// </summary>
        Region roadRegion,pavementRegion;

        /// <summary>
        /// Pixels per metre on each axis. Prop positions and sizes are in metres and are multiplied
        /// by these to get pixels.
        /// </summary>
        public float pixelX,pixelY;
        /// <summary>
        /// Canvas size in pixels. The metre origin is its centre point, with Prop.Y growing upward.
        /// </summary>
        public int pictWidth,pictHeight;
        /// <summary>
        /// True while shapes can be edited. Make path sets it false, which blocks mouse editing,
        /// key handling and the property grid until Edit path sets it back.
        /// </summary>
        bool modeEdit=true;
        /// <summary>
        /// Scale factors for grid spacing only. Shapes are always drawn at pixelX and pixelY
        /// whatever these are.
        /// </summary>
        float zoomX,zoomY;
        /// <summary>
        /// Result of the last CreateMask run, one flag per pixel stored column by column at index
        /// x*pictHeight+y.
        /// </summary>
        public bool[] mask;

        /// <summary>
        /// Object shown in the property grid when nothing is selected, built from the pixel scale.
        /// </summary>
        private PrimProperties primProp;
        private SpecPropertyGrid PrimPropertyGrid;
        /// <summary>
        /// Scratch matrix that rotates the mouse point about centre by the shape's angle. It is
        /// reset before and after each use, so between uses it is the identity.
        /// </summary>
        private Matrix matTemp= new Matrix();
        /// <summary>
        /// Clipboard of this form, so null keeps paste disabled. A single copy holds a new detached
        /// shape; a group copy holds the live groupBound, which only marks that GroupTemp should be
        /// pasted.
        /// </summary>
        private Prim Clipped= null;

        private int lastSelectedIndex;
        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStrip toolStrip1;
        private ToolStripButton cutToolStripButton;
        private ToolStripButton copyToolStripButton;
        private ToolStripButton pasteToolStripButton;
        private ToolStripSeparator toolStripSeparator1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem MakePathToolStripMenuItem;
        private ToolStripMenuItem EditPathToolStripMenuItem;
        private ToolStripMenuItem OrderContextToolStripMenuItem;
        private ToolStripMenuItem StepForwardContextToolStripMenuItem;
        private ToolStripMenuItem StepBackContextToolStripMenuItem;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer3;
        private Label labelEllip;
        private Label labelTrian;
        private Label labelRect;
        public SplitContainer splitContainer2;
        public PictureBox pictureBox1;
        private ToolStripMenuItem CopyContextToolStripMenuItem;
        private ToolStripMenuItem PasteContextToolStripMenuItem;
        private ToolStripMenuItem CutContextToolStripMenuItem;
        private ToolStripMenuItem ClearAllToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem ClAllContextToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem MakePathContextToolStripMenuItem;
        private ToolStripMenuItem EditPathContextToolStripMenuItem;
        private ToolTip toolTip1;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem helpShowToolStripMenuItem;
        private ToolStripMenuItem OrderToolStripMenuItem;
        private ToolStripMenuItem StepForwardToolStripMenuItem;
        private ToolStripMenuItem StepBackToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripButton helpToolStripButton;
       
        private ToolStripMenuItem AddToGroupToolStripMenuItem;
        private ToolStripMenuItem RemoveFromGroupToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem AddToGroupToolStripContextMenuItem;
        private ToolStripMenuItem RemoveFromGroupToolStripContextMenuItem;
        private ToolStripSeparator toolStripSeparator10;
       
        /// <summary>
        /// Builds the controls only. ar and the scale fields stay unset, so the overload that takes
        /// the shape list is the one that prepares the form for Form1_Load.
        /// </summary>
        public Form1()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }
        /// <summary>
        /// The shape list is taken by reference, and the sizes and scale become the form's canvas.
        /// primProp is built from the scale and shown in the grid until a shape is selected.
        /// </summary>
        public Form1(ref ArrayList Prims, int PictWidth, int PictHeight, float PixelX, float PixelY)
        {
            InitializeComponent();
            // Lets the form's KeyDown and KeyUp see keys before the focused child control, which
            // is how arrows, Delete, Shift and Alt reach the editor.
            KeyPreview=true;
            
            // A null list is replaced with a new empty one, so the rest of the code can assume ar
            // is never null.
            if (Prims==null)
            {
                ar = new ArrayList();
            }
            else
            {
                ar=Prims;
            }
            pixelX=PixelX;
            pixelY=PixelY;
            pictWidth=PictWidth;
            pictHeight=PictHeight;
            primProp = new PrimProperties(pixelX, pixelY);
            PrimPropertyGrid.SelectedObject=primProp;
        }

        /// <summary>
        /// Resets the editing state each time the form loads. Shapes passed in lose their selected
        /// flag, zoom returns to 1, the palette icons get transparent backgrounds, and every
        /// command that needs a selection, a clipboard or shapes starts disabled.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            Selected=null;
            Group = new ArrayList();

            // Start value compared with ar.IndexOf(Selected) on a handle press. While the two
            // differ, that press records centre and ratio from the shape.
            lastSelectedIndex = 2345677;

            // Clears flags that may have been left set on shapes passed in, so none of them shows
            // handles or counts as selected on open.
            foreach (Prim pr in ar)
            {
                pr.selected=false;
            }
            zoomX=1;
            zoomY=1;

            // Each palette image is copied, and every pixel with the colour found at (1,1) is made
            // transparent, so the icon's background colour disappears on the label.
            Bitmap bt=new Bitmap(this.labelRect.Image);
            bt.MakeTransparent(bt.GetPixel(1, 1));
            this.labelRect.Image=bt;
            bt=new Bitmap(this.labelTrian.Image);
            bt.MakeTransparent(bt.GetPixel(1, 1));
            this.labelTrian.Image=bt;
            bt=new Bitmap(this.labelEllip.Image);
            bt.MakeTransparent(bt.GetPixel(1, 1));
            this.labelEllip.Image=bt;
            // The designer enables dropping only on the panel, and DragEnter and DragDrop are
            // wired to the picture box, so the picture box must accept drops as well.
            pictureBox1.AllowDrop =true;
            
            Clipped=null;
            
            // Menu and toolbar states set here are only a starting point.
            // editToolStripMenuItem_DropDownOpening, contextMenuStrip1_Opening and LeftButtonDown
            // recompute them from the selection and the clipboard later.
            copyToolStripMenuItem.Enabled=false;
            cutToolStripMenuItem.Enabled=false;
            pasteToolStripMenuItem.Enabled=false;
            OrderToolStripMenuItem.Enabled=false;
            AddToGroupToolStripMenuItem.Enabled=false;
            RemoveFromGroupToolStripMenuItem.Enabled=false;
            
            // With no shapes there is nothing to clear or turn into regions.
            if (ar.Count==0)//нету примов
            {
                ClearAllToolStripMenuItem.Enabled=false;
                EditPathToolStripMenuItem.Enabled=false;
                MakePathToolStripMenuItem.Enabled=false;
            }

            CopyContextToolStripMenuItem.Enabled=false;
            CutContextToolStripMenuItem.Enabled=false;
            PasteContextToolStripMenuItem.Enabled=false;
            OrderContextToolStripMenuItem.Enabled=false;
            AddToGroupToolStripContextMenuItem.Enabled=false;
            RemoveFromGroupToolStripContextMenuItem.Enabled=false;
            
            if (ar.Count==0)//нету примов
            {
                ClAllContextToolStripMenuItem1.Enabled=false;

                EditPathContextToolStripMenuItem.Enabled=false;
                MakePathContextToolStripMenuItem.Enabled=false;
            }

            // The toolbar buttons are updated only by LeftButtonDown, so they stay disabled until
            // the first click on the picture.
            cutToolStripButton.Enabled=false;
            copyToolStripButton.Enabled=false;
            pasteToolStripButton.Enabled=false;
            // Loading counts as no change, so closing straight away does not ask about saving.
            bChanged=false;
        }

        /// <summary>
        /// Fits every shape to a new canvas size or scale, keeping the shape's metre offset from
        /// the canvas centre and its metre size.
        /// </summary>
        public void SetPictureSize(int width, int height, float PixelX, float PixelY)
        {
            // Nothing is recomputed when neither the size nor the scale changes.
            if (pictWidth!=width | pictHeight!=height | pixelX!=PixelX | pixelY!=PixelY)
            {
                // rect0 is the shape's top-left corner in old pixels. newX turns it into metres
                // from the new left edge. With old width 400 at 10 px/m, rect0.X 150 is 15 m from
                // the left and 5 m left of centre. A new width of 600 at 20 px/m gives 150/10 + 15
                // - 20 = 10 m, or 200 px, which is still 5 m left of the new centre at 300 px.
                foreach (Prim pr in ar)
                {
                    float newX=pr.rect0.X/pixelX+0.5f*width/PixelX-0.5f*pictWidth/pixelX;
                    float newY=pr.rect0.Y/pixelY+0.5f*height/PixelY-0.5f*pictHeight/pixelY;

                    // Unrotated shapes use the shorter SetSize overload; rotated ones also pass Z
                    // and the angle.
                    if (pr.Prop.Angle==0)
                    {
                        pr.SetSize(newX*PixelX, newY*PixelY,
                                    pr.Prop.Width*PixelX, pr.Prop.Height*PixelY,
                                    width, height,
                                    PixelX, PixelY);
                    }
                    else //поворот
                    {
                        pr.SetSize(newX*PixelX, newY*PixelY, pr.Prop.Z,
                                    pr.Prop.Width*PixelX, pr.Prop.Height*PixelY,
                                    pr.Prop.Angle,
                                    width, height,
                                    PixelX, PixelY);
                    }
                }

                // The fields change only after the loop, so every shape in the loop converts with
                // the same old scale.
                pictWidth=width;
                pictHeight=height;
                pixelX=PixelX;
                pixelY=PixelY;
            }
        }

        /// <summary>
        /// Draws light grid lines, the axes through the canvas centre, thick lines along the right
        /// and bottom edges, metre labels and the [м] unit marks. It expects pixelX*zoomX and
        /// pixelY*zoomY to round to at least one pixel, since all spacing is built from them.
        /// </summary>
        private void DrawGrid(System.Drawing.Graphics g)
        {
            int x,y;
            // Grid spacing in whole pixels per metre after zoom.
            x=(int)Math.Round(pixelX*zoomX);
            y=(int)Math.Round(pixelY*zoomY);

            int i;
            // Whole metres from the centre to one edge, less one. An 800 px canvas at 10 px/m
            // gives round(40) - 1 = 39.
            int pointsX=(int)Math.Round(0.5f*pictWidth/x)-1;
            int pointsY=(int)Math.Round(0.5f*pictHeight/y)-1;

            // Pixel position of the origin. The axes are drawn here and the edge lines at twice
            // these values.
            int halfWidth=(int)Math.Round((double)pictWidth/2);
            int halfHeight=(int)Math.Round((double)pictHeight/2);

            //определение кол-ва вспом линий по горизонтали
            int lineStepX;
            // Fewer lines are drawn on larger grids. Up to 50 metres a side every metre gets a
            // line, then every 2nd, 5th or 10th, so 120 metres a side draws every 5th metre.
            if (pointsX<=50)
            {
                lineStepX=1;
            }
            else if(pointsX<=100)
            {
                lineStepX=2;
            }
            else if(pointsX<=200)
            {
                lineStepX=5;
            }
            else
            {
                lineStepX=10;
            }

            //рисование линий по горизонтали

            for (i=1;i*x*lineStepX<0.5*pictWidth;++i)
            {
                // линии по Х правее центра
                g.DrawLine(new Pen(Color.LightGray, 0.5f), halfWidth+i*x*lineStepX, 0, halfWidth+i*x*lineStepX, halfHeight*2+5);
                // линии по Х левее центра
                g.DrawLine(new Pen(Color.LightGray, 0.5f), halfWidth-i*x*lineStepX, 0, halfWidth-i*x*lineStepX, halfHeight*2+5);
            }

            //определение кол-ва вспом линий по вертикали
            int lineStepY;
            // Same thinning rule as for the horizontal direction, applied to metres above and
            // below the centre.
            if (pointsY<=50)
            {
                lineStepY=1;
            }
            else if(pointsY<=100)
            {
                lineStepY=2;
            }
            else if(pointsY<=200)
            {
                lineStepY=5;
            }
            else
            {
                lineStepY=10;
            }

            //рисование линий по вертикали

            for (i=1;i*y*lineStepY<0.5*pictHeight;++i)
            {
                // линии по У ниже центра
                g.DrawLine(new Pen(Color.LightGray, 0.5f), 0, halfHeight+i*y*lineStepY, 2*halfWidth+5, halfHeight+i*y*lineStepY);
                // линии по У выше центра
                g.DrawLine(new Pen(Color.LightGray, 0.5f), 0, halfHeight-i*y*lineStepY, 2*halfWidth+5, halfHeight-i*y*lineStepY);
            }

            // центр координат
            g.DrawLine(new Pen(Color.Gray, 0.7f), halfWidth, 0, halfWidth, 2*halfHeight+5);
            // Axes through the origin, drawn after the light lines so that they lie on top.
            g.DrawLine(new Pen(Color.Gray, 0.7f), 0, halfHeight, 2*halfWidth+5, halfHeight);
            // Heavier border lines at the right and bottom edges. The labels below and to the
            // right are placed relative to these lines.
            g.DrawLine(new Pen(Color.Gray, 2f), 2*halfWidth, 0, 2*halfWidth, 2*halfHeight+5);
            g.DrawLine(new Pen(Color.Gray, 2f), 0, 2*halfHeight, 2*halfWidth+5, 2*halfHeight);

            //определение кол-ва надписей по горизонтали
            int labelStepX;
            // Label spacing in metres grows with the grid size, from every 5 m up to every 50 m.
            if(pointsX<=50)
            {
                labelStepX=5;
            }
            else if(pointsX<=100)
            {
                labelStepX=10;
            }
            else if(pointsX<=200)
            {
                labelStepX=20;
            }
            else
            {
                labelStepX=50;
            }

            //рисование надписей по горизонтали
            string s;
            // Labels are drawn only while i*labelStepX is below pointsX. With 39 metres a side and
            // a step of 5, this gives 5 to 35 on each side of zero.
            for (i=1;i*labelStepX<pointsX;++i)
            {
                // надписи по Х правее центра
                int a=i*labelStepX;
                s=a.ToString();
                // GenericTypographic measures the text without padding, so half the measured width
                // centres the label on its grid line.
                SizeF sizeTemp=g.MeasureString(s, this.Font, Int32.MaxValue, StringFormat.GenericTypographic);

                RectangleF strRect= new RectangleF(0,0, sizeTemp.Width,this.Font.Height);
                // Each label is drawn in a shifted frame, then the transform is reset to the
                // identity used by the rest of the paint. DrawGrid is called last, so the shapes
                // are not affected.
                g.TranslateTransform(halfWidth+i*labelStepX*x-0.5f*strRect.Width, 2*halfHeight+10);
                g.DrawString(s, this.Font, Brushes.Black, strRect, StringFormat.GenericTypographic);
                g.ResetTransform();

                // надписи по Х левее центра
                a=-i*labelStepX;
                s=a.ToString();
                sizeTemp=g.MeasureString(s, this.Font, Int32.MaxValue, StringFormat.GenericTypographic);

                strRect= new RectangleF(0,0,sizeTemp.Width ,this.Font.Height);
                // Negative labels mirror the positive ones to the left of the origin.
                g.TranslateTransform(halfWidth-i*labelStepX*x-0.5f*strRect.Width, 2*halfHeight+10);
                g.DrawString(s, this.Font, Brushes.Black, strRect, StringFormat.GenericTypographic);
                g.ResetTransform();
            }

            //определение кол-ва надписей по вертикали
            int labelStepY;
            if(pointsY<=50)
            {
                labelStepY=5;
            }
            else if(pointsY<=100)
            {
                labelStepY=10;
            }
            else if(pointsY<=200)
            {
                labelStepY=20;
            }
            else
            {
                labelStepY=50;
            }

            //рисование надписей по вертикали
            for (i=1;i*labelStepY<pointsY;++i)
            {
                // надписи по У выше центра
                int a=i*labelStepY;
                s=a.ToString();
                SizeF sizeTemp=g.MeasureString(s, this.Font, Int32.MaxValue, StringFormat.GenericTypographic);

                RectangleF strRect= new RectangleF(0,0, sizeTemp.Width,this.Font.Height);
                // Positive labels go above the centre because screen Y grows downward while metre
                // Y grows upward, the same convention the Prop.Y conversions use.
                g.TranslateTransform(2*halfWidth+10, halfHeight-i*labelStepY*y-0.5f*strRect.Height);
                g.DrawString(s, this.Font, Brushes.Black, strRect, StringFormat.GenericTypographic);
                g.ResetTransform();

                // надписи по У ниже центра
                a=-i*labelStepY;
                s=a.ToString();
                sizeTemp=g.MeasureString(s, this.Font, Int32.MaxValue, StringFormat.GenericTypographic);

                strRect= new RectangleF(0,0, sizeTemp.Width,this.Font.Height);
                // Negative Y labels go below the centre, shifted up by half the font height so
                // that the text centres on its line.
                g.TranslateTransform(2*halfWidth+10, halfHeight+i*labelStepY*y-0.5f*strRect.Height);
                g.DrawString(s, this.Font, Brushes.Black, strRect, StringFormat.GenericTypographic);
                g.ResetTransform();
            }

            {
                //размерность оси Х
                s="[м]";
                // Unit marks sit at the ends of the bottom and right borders, where the label rows
                // meet.
                SizeF sizeTemp=g.MeasureString(s, this.Font, Int32.MaxValue, StringFormat.GenericTypographic);
                RectangleF strRect= new RectangleF(0,0, sizeTemp.Width,this.Font.Height);
                g.TranslateTransform(2*halfWidth-0.5f*strRect.Width, 2*halfHeight+10);
                g.DrawString(s, this.Font, Brushes.Black, strRect, StringFormat.GenericTypographic);
                g.ResetTransform();

                //размерность оси У
                s="[м]";
                sizeTemp=g.MeasureString(s, this.Font, Int32.MaxValue, StringFormat.GenericTypographic);
                strRect= new RectangleF(0,0, sizeTemp.Width,this.Font.Height);
                g.TranslateTransform(2*halfWidth+10, 2*halfHeight-0.5f*strRect.Height);
                g.DrawString(s, this.Font, Brushes.Black, strRect, StringFormat.GenericTypographic);
                g.ResetTransform();


                //центр координат
                s="0";
                sizeTemp=g.MeasureString(s, this.Font, Int32.MaxValue, StringFormat.GenericTypographic);
                strRect= new RectangleF(0,0, sizeTemp.Width,this.Font.Height);
                // The zero labels mark the origin on both label rows.
                g.TranslateTransform(halfWidth-0.5f*strRect.Width, 2*halfHeight+10);
                g.DrawString(s, this.Font, Brushes.Black, strRect, StringFormat.GenericTypographic);
                g.ResetTransform();

                s="0";
                sizeTemp=g.MeasureString(s, this.Font, Int32.MaxValue, StringFormat.GenericTypographic);
                strRect= new RectangleF(0,0, sizeTemp.Width,this.Font.Height);
                g.TranslateTransform(2*halfWidth+10, halfHeight-0.5f*strRect.Height);
                g.DrawString(s, this.Font, Brushes.Black, strRect, StringFormat.GenericTypographic);
                g.ResetTransform();
            }
        }
        /// <summary>
        /// Handles a left press. Pending group or ungroup mode takes it over first. Otherwise the
        /// old selection is dropped, handles of every shape are tested and the first hit wins and
        /// returns, and failing that the topmost shape body under the cursor is selected. The
        /// toolbar buttons are then updated to match.
        /// </summary>
        private void LeftButtonDown(System.Windows.Forms.MouseEventArgs e)
        {
            // Outside edit mode a left press does nothing, and mouseDown stays false, so no drag
            // follows.
            if (modeEdit)
            {
                mouseDown=true;
                oldMouse.X=e.X;
                oldMouse.Y=e.Y;
                // Cleared before the hit tests, so a body hit or a miss drags the body rather than
                // a handle left over from an earlier press.
                inPoint=false;


                // One grouping click is consumed here and bGroup is cleared, so each further shape
                // needs another Shift press.
                if (bGroup) // Если установлен режим группировки
                {
                    // LEFT BUTTON DOWN GROUP
                    LeftButtonDownGroop(e);
                    bGroup=false;
                    return;
                }
                // UnGroup reads Selected as it was before this press, so the shape under the
                // cursor does not matter here.
                if (bUnGroup)  // Если установлен режим разгруппирования 
                {
                    UnGroup();
                    return;
                }

                //снятие выделения
                if(Selected!=null)
                {
                    // lastSelectedIndex keeps the list index of the previously selected shape. A
                    // handle click on the same shape then leaves centre and ratio alone, so a
                    // rotated shape keeps its pivot across presses.
                    lastSelectedIndex=ar.IndexOf(Selected);
                    Selected.selected=false;
                }
                Selected=null;

                // Handles are tested in list order and the first hit returns, so a handle beats a
                // body hit, and an earlier shape's handle beats a later one where they overlap.
                // Index 0 is tested too, and MouseMove does nothing for it, so pressing there
                // selects the shape but the drag does not move it.
                foreach (Prim pr in ar)
                {
                    int index=0;
                    foreach (PointF point in pr.destPoints)
                    {
                        // Strict tests within 3 px on each axis, matching the 6 px squares drawn
                        // around handles in Paint.
                        if (e.X>point.X-3 & e.X<point.X+3 & e.Y>point.Y-3 & e.Y<point.Y+3)
                        {
                            if (Selected!=null)
                            {
                                Selected.selected=false;
                            }
                            Selected=pr;
                            Selected.selected=true;
                            
                            inPoint=true;
                            pointIndex=index;

                            if(lastSelectedIndex!=ar.IndexOf(Selected))
                            {
                                centre.X=Selected.basPoints[0].X;
                                centre.Y=Selected.basPoints[0].Y;
                                ratio=Selected.Prop.Height/Selected.Prop.Width;
                            }

                            // Called directly so that the Edit menu items, and therefore their
                            // Ctrl shortcuts, are enabled at once for the new selection without
                            // first opening the menu.
                            editToolStripMenuItem_DropDownOpening(null, null);

                            pictureBox1.Invalidate();
                            return;
                        }
                        index+=1;
                    }
                }
                // No break: every shape under the point replaces the last, so the last one in ar,
                // the one drawn on top, ends up selected. Hollow group bounds take part in this
                // test.
                foreach (Prim pr in ar)
                {
                    if (pr.path.IsVisible(e.X, e.Y))
                    {
                        if (Selected!=null)
                        {
                            Selected.selected=false;
                        }

                        Selected=pr;
                        Selected.selected=true;

                        // A body press always resets the pivot and proportion from the shape,
                        // unlike a handle press on the same shape.
                        centre.X=Selected.basPoints[0].X;
                        centre.Y=Selected.basPoints[0].Y;
                        ratio=Selected.Prop.Height/Selected.Prop.Width;
                    }
                }

                if(!modeEdit)
                {
                    cutToolStripButton.Enabled=false;
                    copyToolStripButton.Enabled=false;
                    pasteToolStripButton.Enabled=false;
                }
                else if(Selected!=null)
                {
                    // Cut and copy follow the selection. Paste is enabled only once something has
                    // been copied.
                    cutToolStripButton.Enabled=true;
                    copyToolStripButton.Enabled=true;
                    editToolStripMenuItem_DropDownOpening(null, null);
                    if(Clipped!=null)
                    {
                        pasteToolStripButton.Enabled=true;
                    }
                    else
                    {
                        pasteToolStripButton.Enabled=false;
                    }
                }
                else
                {
                    cutToolStripButton.Enabled=false;
                    copyToolStripButton.Enabled=false;
                    if(Clipped!=null)
                    {
                        pasteToolStripButton.Enabled=true;
                    }
                    else
                    {
                        pasteToolStripButton.Enabled=false;
                    }
                }
                pictureBox1.Invalidate();
            }
        }
        /// <summary>
        /// Adds the shape under the cursor to the group and rebuilds the bound around all members.
        /// The old bound is taken out of Group and ar first, then a new one is built from the
        /// extreme handle points and appended to both. A press that hits no shape puts the old
        /// bound back.
        /// </summary>
        private void LeftButtonDownGroop(MouseEventArgs e)
        {
            // обработка команды "ГРУППИРОВКА" выставляет свойство bGroup для примитива  
            // обновляет размер меры группировки (giroupBound) и
            // добавляет его в массив рисуемых объектов (ar)
            Prim tempSelected = null;
            if(Group.Count != 0)
            {
                // Relies on groupBound being in Group whenever Group is not empty, which every
                // path that fills Group keeps.
                Group.RemoveAt(Group.IndexOf(groupBound));
                // Removing the bound renumbers Z for every remaining shape.
                RemoveFromList(ar.IndexOf(groupBound));
            }
            // Hollow shapes are skipped, so the bound itself is never added. The last non-hollow
            // shape under the point wins, as in normal selection.
            foreach (Prim pr in ar)
            {
                if (pr.path.IsVisible(e.X, e.Y) & !pr.Prop.Hollow)
                {
                    tempSelected = pr;
                }
            }
            if(tempSelected!=null)
            {
                
                tempSelected.Prop.bGroup  = true;
                // Clicking a member again adds no duplicate, but the bound is still rebuilt.
                if(!Group.Contains(tempSelected))
                    Group.Add(tempSelected);
                float minX, maxX, minY, maxY;
                // The extremes start at this shape's handle 1, and the loop below covers it again
                // along with the older members.
                minX = tempSelected.destPoints[1].X;
                maxX = tempSelected.destPoints[1].X;
                minY = tempSelected.destPoints[1].Y;
                maxY = tempSelected.destPoints[1].Y;
                int i;
                foreach (Prim pr in Group)
                {
                    // Handles 1 to 8 are the edge and corner points of each member, skipping 0 and
                    // the rotation handle 9. Members spanning x 100 to 160 and 140 to 220 give a
                    // bound from 100 with width 120. The bound is axis-aligned in screen pixels,
                    // even for rotated members.
                    for(i=1; i<9; i++)
                    {
                        if (pr.destPoints[i].X < minX)
                        {
                            minX = pr.destPoints[i].X;
                        }
                        if (pr.destPoints[i].X > maxX)
                        {
                            maxX = pr.destPoints[i].X;
                        }
                        if (pr.destPoints[i].Y < minY)
                        {
                            minY = pr.destPoints[i].Y;
                        }
                        if (pr.destPoints[i].Y > maxY)
                        {
                            maxY = pr.destPoints[i].Y;
                        }
                    }
                }
                // A fresh Rect each time, so the group angle starts again at 0 after every
                // regroup.
                groupBound = new Rect(pictWidth, pictHeight, pixelX, pixelY);
                groupBound.SetSize(minX, minY, maxX-minX, maxY-minY, pictWidth, pictHeight, pixelX, pixelY);
                // MakePath uses only shapes marked "Включено", so the bound with "Выключено" never
                // changes the regions. Hollow also keeps it out of view-mode drawing.
                groupBound.Prop.TypeObject = "Фон";
                groupBound.Prop.Active = "Выключено";
                groupBound.Prop.bGroup=true;
                groupBound.Prop.Hollow=true;

                Group.Add(groupBound);
                AddToList(ref groupBound);
            }
            else
            {
                // On a miss the old bound is appended again, now at the end of ar and on top of
                // the drawing order.
                if(Group.Count != 0)
                {
                    Group.Add(groupBound);
                    AddToList(ref groupBound);
                }
            }
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// Any button other than left comes here. The press point is saved for context-menu paste,
        /// and the menu opens at that point.
        /// </summary>
        private void RightButtonDown(MouseEventArgs e, object sender)
        {
            oldMouseRight.X=e.X;
            oldMouseRight.Y=e.Y;
            contextMenuStrip1.Show((Control)sender, e.X, e.Y);
        }

        /// <summary>
        /// The new shape's Z is its index, the count before the add, so Z keeps matching list
        /// position.
        /// </summary>
        private void AddToList(ref Prim newPrim)
        {
            newPrim.Prop.Z=ar.Count;
            ar.Add(newPrim);
        }
        /// <summary>
        /// Removes one entry and renumbers every Z by searching for each shape's new index. Callers
        /// pass ar.IndexOf(...), and ArrayList.RemoveAt throws for -1, so the shape must be in ar.
        /// </summary>
        private void RemoveFromList(int index)
        {
            ar.RemoveAt(index);
            foreach (Prim pr in ar)
            {
                pr.Prop.Z=ar.IndexOf(pr);
            }
        }
        /// <summary>
        /// Moves Selected from oldIndex to newIndex one neighbour at a time, fixing Z on both
        /// shapes at each swap. Moving S from 1 to 3 in [A,S,B,C] gives [A,B,S,C] and then
        /// [A,B,C,S] with Z 0 to 3. ar[oldIndex] is assumed to be Selected.
        /// </summary>
        private void ReorderList(int oldIndex, int newIndex)
        {
            int i;
            if (newIndex>oldIndex)
            {
                if (newIndex<ar.Count)
                {
                    i=oldIndex;
                    while (i!=newIndex)
                    {
                        i+=1;
                        Prim temp=(Prim)ar[i];

                        ar[i]=Selected;
                        Selected.Prop.Z=i;
                        ar[i-1]=temp;
                        ((Prim)ar[i-1]).Prop.Z=i-1;
                    }
                }
                else
                {
                    // A target past the end moves nothing, and Z is put back to the current index
                    // so that the grid shows the real position.
                    Selected.Prop.Z=oldIndex;
                }
            }
            else
            {
                // A negative target is handled the same way, leaving the order alone and restoring
                // Z.
                if (newIndex>=0)
                {
                    i=oldIndex;
                    while (i!=newIndex)
                    {
                        i-=1;
                        Prim temp=(Prim)ar[i];

                        ar[i]=Selected;
                        Selected.Prop.Z=i;
                        ar[i+1]=temp;
                        ((Prim)ar[i+1]).Prop.Z=i+1;
                    }
                }
                else
                {
                    Selected.Prop.Z=oldIndex;
                }
            }
        }
       
        /// <summary>
        /// Ungroups. If the bound is selected, every member is released; otherwise only the
        /// selected member is, and a shape outside the group is just deselected. A released member
        /// gets its own angle plus the group angle and a top-left corner rebuilt from its current
        /// base point, so it keeps its place on screen.
        /// </summary>
        private void UnGroup()
        {
            //снятие выделения
            if(Selected != null)
            {
                // A hollow selection is the bound, so every member, the bound included, is freed
                // and rebuilt.
                if(Selected.Prop.Hollow)
                {
                    foreach(Prim pr in Group)
                    {
                        pr.Prop.bGroup = false;
                        // destPoints[0] is used as the centre, and half of rect0 is taken off it
                        // for the new top-left corner. A centre at (200,150) with a 40×20 rect0
                        // gives (180,140). The group angle is added because members store only
                        // their own angle.
                        pr.SetSize((pr.destPoints[0].X)-0.5f * pr.rect0.Width, (pr.destPoints[0].Y)-0.5f * pr.rect0.Height, 
                            pr.rect0.Width, pr.rect0.Height, 
                            pr.Prop.Angle+groupBound.Prop.Angle, 
                            pictWidth, pictHeight, pixelX, pixelY); 
                    }
                    RemoveFromList(ar.IndexOf(groupBound));
                    Group.Clear();
                }
                else if(Selected.Prop.bGroup)
                {
                    Selected.Prop.bGroup = false;
                    Selected.SetSize(Selected.destPoints[0].X-0.5f * Selected.rect0.Width, Selected.destPoints[0].Y-0.5f * Selected.rect0.Height, 
                        Selected.rect0.Width, Selected.rect0.Height, 
                        Selected.Prop.Angle+groupBound.Prop.Angle, 
                        pictWidth, pictHeight, pixelX, pixelY); 
                    // Only this member leaves the group. The bound is not recomputed here, so its
                    // extent stays as it was until the next grouping action rebuilds it.
                    Group.Remove(Selected);
                }
                Selected.selected = false;
                Selected = null;
            }
            // One Alt press serves one ungroup click.
            bUnGroup=false;
            pictureBox1.Invalidate();
        }
        private void NewPrimToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
        }
       
        /// <summary>
        /// Switches to view mode: shapes are drawn without handles, the grid becomes read-only and
        /// the Edit/Make path items swap states.
        /// </summary>
        private void MakePathToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            modeEdit=false;
            MakePathToolStripMenuItem.Enabled=false;
            EditPathToolStripMenuItem.Enabled=true;
            ClearAllToolStripMenuItem.Enabled=false;

            EditPathContextToolStripMenuItem.Enabled=true;
            MakePathContextToolStripMenuItem.Enabled=false;
            ClAllContextToolStripMenuItem1.Enabled=false;
            // Regions are rebuilt before the repaint that shows the view mode.
            MakePath();
            pictureBox1.Invalidate();
            // Disabling the grid stops property edits from changing shapes while editing is off.
            PrimPropertyGrid.Enabled=false;
        }

        /// <summary>
        /// Rebuilds the road and pavement regions from the active shapes in list order. With an
        /// empty list the regions keep whatever they held before, null if they were never built.
        /// </summary>
        private void MakePath()
        {
            if (ar.Count!=0)
            {
                // Each Region owns a GDI+ handle, so old ones are disposed before being replaced.
                if (roadRegion!=null) roadRegion.Dispose();
                if (pavementRegion!=null) pavementRegion.Dispose();
                // A new Region covers the whole plane, so MakeEmpty is needed before unions can
                // build it up.
                roadRegion=new Region();
                pavementRegion=new Region();
                roadRegion.MakeEmpty();
                pavementRegion.MakeEmpty();

                // Order matters. A "Фон" shape cuts its area out of both regions as built so far,
                // and a later road or pavement shape adds area back. Road A, then "Фон" B over it,
                // then road C over B leaves C's part of B as road.
                foreach (Prim pr in ar)
                {
                    if (pr.Prop.Active=="Включено")
                    {
                        switch (pr.Prop.TypeObject)
                        {
                            case "Проезжая часть":
                                roadRegion.Union(pr.path);
                                break;
                            case "Тротуар":
                                pavementRegion.Union(pr.path);
                                break;
                            // Excluding from both regions lets one shape clear road and pavement
                            // alike.
                            case "Фон":
                                roadRegion.Exclude(pr.path);
                                pavementRegion.Exclude(pr.path);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Back to edit mode: the grid and Clear all are enabled again. The selection is still
        /// whatever it was before view mode.
        /// </summary>
        private void EditPathToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            modeEdit=true;
            MakePathToolStripMenuItem.Enabled=true;
            EditPathToolStripMenuItem.Enabled=false;
            ClearAllToolStripMenuItem.Enabled=true;

            EditPathContextToolStripMenuItem.Enabled=false;
            MakePathContextToolStripMenuItem.Enabled=true;
            ClAllContextToolStripMenuItem1.Enabled=true;
            PrimPropertyGrid.Enabled=true;
            
            pictureBox1.Invalidate();
        }
        
        private void ParametersToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Swaps the selection with the next entry, so it is drawn one step later and on top of
        /// that neighbour. Z is updated on both. The last entry stays where it is.
        /// </summary>
        private void StepForwardToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (ar.IndexOf(Selected)<ar.Count-1)
            {
                int num=ar.IndexOf(Selected)+1;
                Prim temp=(Prim)ar[num];

                ar[num]=Selected;
                Selected.Prop.Z=num;
                ar[num-1]=temp;
                ((Prim)ar[num-1]).Prop.Z=num-1;
            }
        }
        /// <summary>
        /// Swaps the selection with the previous entry so it is drawn one step earlier. The first
        /// entry stays put.
        /// </summary>
        private void StepBackToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (ar.IndexOf(Selected)>0)
            {
                int num=ar.IndexOf(Selected)-1;
                Prim temp=(Prim)ar[num];

                ar[num]=Selected;
                Selected.Prop.Z=num;
                ar[num+1]=temp;
                ((Prim)ar[num+1]).Prop.Z=num+1;
            }
        }

        /// <summary>
        /// Close raises FormClosing, which dissolves the group and sets Result.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        public void CloseAndDispose()
        {
            this.Dispose();
        }

        /// <summary>
        /// Each call multiplies the grid scale by 1.2, so two calls give 1.44. Only DrawGrid reads
        /// the zoom; shapes keep their size.
        /// </summary>
        private void zoomInToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            zoomX*=1.2f;
            zoomY*=1.2f;

            pictureBox1.Invalidate();
        }

        private void zoomOutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            zoomX/=1.2f;
            zoomY/=1.2f;

            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Shared by all three palette labels. The label's Tag string becomes the drag data, and
        /// pictureBox1_DragDrop picks the shape class from it.
        /// </summary>
        private void labelRect_MouseDown(object sender, MouseEventArgs e)
        {
            if(modeEdit)
            {
                Label label=(Label)sender;
                // DoDragDrop runs until the drop ends, and Copy matches the only effect DragEnter
                // offers.
                label.DoDragDrop(label.Tag, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Applies a grid edit to the selection, choosing by the changed row's label text, so these
        /// strings must match the property class's display names. On the bound only a change of the
        /// rotation row has an effect. On other shapes the order row reorders the list, and any
        /// other row rebuilds the shape from its Prop values.
        /// </summary>
        private void PrimPropertyGrid_PropertyValueChanged(object s,
            System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            if (Selected!=null)
            {
                Selected.selected = true;
                // For the bound, a new angle rotates every member about the bound's centre.
                if(Selected.Prop.Hollow)
                {
                    if(e.ChangedItem.Label == "Поворот, град.")
                    {
                        foreach(Prim pr in Group)
                        {
                            // Set on every pass to the same value, the bound's centre, which
                            // serves as the pivot for all members.
                            centre.X = Selected.basPoints[0].X;
                            centre.Y = Selected.basPoints[0].Y;
                            if(pr.Prop.Hollow)
                            {
                                // The bound takes the group angle directly, while members below
                                // get their own angle plus the group angle about centre.
                                pr.SetSize(pr.rect0.X, pr.rect0.Y, 
                                    pr.Prop.Z, 
                                    pr.Prop.Width*pixelX, pr.Prop.Height*pixelY, Selected.Prop.Angle, 
                                    pictWidth, pictHeight, pixelX, pixelY);
                            }
                            else
                            {
                                pr.SetSize(pr.rect0.X, pr.rect0.Y,
                                    pr.Prop.Z,
                                    pr.Prop.Width*pixelX, pr.Prop.Height*pixelY, pr.Prop.Angle, Selected.Prop.Angle, 
                                    pictWidth, pictHeight, pixelX, pixelY, centre);
                            }
                        }
                    }
                }
                else
            
                if (e.ChangedItem.Label=="Порядок")
                {
                    // Reorders only when the typed order differs from the real index. ReorderList
                    // restores Z if the target is out of range.
                    if (ar.IndexOf(Selected)!=Selected.Prop.Z)
                    {
                        ReorderList(ar.IndexOf(Selected), Selected.Prop.Z);
                    }
                }
                else
                {
                    // Turns the metre centre into a top-left pixel corner. With width 800 at 10
                    // px/m, X 5 and Width 4 give (5 - 2 + 40) × 10 = 430 px. With height 600, Y 3
                    // and Height 2 give (30 - 3 - 1) × 10 = 260 px, so the centre sits 30 px above
                    // the axis.
                    Selected.SetSize(((Selected.Prop.X-0.5f*Selected.Prop.Width+0.5f*pictWidth/pixelX)*pixelX), 
                                ((0.5f*pictHeight/pixelY-Selected.Prop.Y-0.5f*Selected.Prop.Height) *pixelY),
                                Selected.Prop.Z,
                                Selected.Prop.Width*pixelX, Selected.Prop.Height*pixelY, Selected.Prop.Angle,
                                pictWidth, pictHeight, pixelX, pixelY);

                    // Pivot and proportion follow the new geometry, so the next handle drag starts
                    // from them.
                    centre.X = Selected.basPoints[0].X;
                    centre.Y = Selected.basPoints[0].Y;
                    ratio=Selected.Prop.Height/Selected.Prop.Width;
                }
                pictureBox1.Invalidate();

            }
        }

        /// <summary>
        /// Builds the mask for road or pavement. The regions are rebuilt first, and the method
        /// fails only when the wanted region is still null. Every shape is then drawn onto a white
        /// bitmap in list order, so later shapes cover earlier ones. Each pixel is flagged when its
        /// colour equals the fixed colour chosen for the wanted kind.
        /// </summary>
        private bool CreateMask(bool road, int pictWidth, int pictHeight, float pixelX, float pixelY)
        {
            // Regions must exist for the null check below, so they are rebuilt from the current
            // list.
            MakePath();

            // False only when MakePath has never run with shapes, leaving the wanted region null.
            if ((road & roadRegion==null) | (!road & pavementRegion==null))
            {
                return false;
            }

            // The bitmap has the size passed in, and the mask below uses the same size.
            Bitmap TempBt=new Bitmap(pictWidth, pictHeight);
            Graphics g = Graphics.FromImage(TempBt);
            g.FillRectangle(Brushes.White, 0, 0, TempBt.Width, TempBt.Height);
            Color temp;
            // DrawObject is called for hollow shapes too, unlike the view-mode paint.
            foreach (Prim pr in ar)
            {
                pr.DrawObject(g);
            }

            // A new array on each call, stored column by column. With a height of 600, pixel (2,5)
            // is at index 2×600 + 5 = 1205.
            mask = new bool[pictWidth*pictHeight];
            int i,j;
            if(road)
                for (i=0; i<pictWidth; ++i)
                {
                    for (j=0; j<pictHeight; ++j)
                    {
                        temp=TempBt.GetPixel(i, j);
                        // Color.Name of a colour read with GetPixel is its ARGB hex, so only an
                        // exact colour match counts. The white background and any other colour
                        // count as false.
                        if (temp.Name=="ff000000")
                        {
                            mask[i*pictHeight+j]=true;
                        }
                        else
                        {
                            mask[i*pictHeight+j]=false;
                        }
                    }
                }
            else
                for (i=0; i<pictWidth; ++i)
                {
                    for (j=0; j<pictHeight; ++j)
                    {
                        temp=TempBt.GetPixel(i, j);
                        // The pavement mask uses a different fixed colour and the same exact-match
                        // rule.
                        if (temp.Name=="ff008080")
                        {
                            mask[i*pictHeight+j]=true;
                        }
                        else
                        {
                            mask[i*pictHeight+j]=false;
                        }
                    }
                }
            g.Dispose();
            TempBt.Dispose();
            return true;
        }
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Returns the array CreateMask stored in mask, or null when no region is available. The
        /// caller holds the same array as the field until the next call replaces it.
        /// </summary>
        public bool[] GetMask(bool road, int width, int height, float PixelX, float PixelY)
        {
            if (CreateMask(road, pictWidth, pictHeight, pixelX, pixelY))
            {
                return mask;
            }
            return null;
        }

        /// <summary>
        /// Rebinds the property grid to the selection, draws the shapes, then draws the grid last
        /// so that it lies over them.
        /// </summary>
        private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            g=e.Graphics;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Because every edit invalidates the picture, rebinding here keeps the grid showing
            // the current selection's properties.
            if (Selected!=null)
            {
                PrimPropertyGrid.SelectedObject=Selected.Prop;
            }
            else
            {
                PrimPropertyGrid.SelectedObject=primProp;
            }
           
            // In edit mode all shapes are drawn with Draw, hollow bounds included, and the
            // selection gets its handles.
            if(modeEdit)
            {
                foreach (Prim pr in ar)
                {
                    pr.Draw(g, ref inp);
                }

                if(Selected!=null)
                {
                    Pen p=new Pen(System.Drawing.Color.Black, 1f);
                    SolidBrush brush=new SolidBrush(System.Drawing.Color.Red);
                    SolidBrush centerBrush=new SolidBrush(System.Drawing.Color.Yellow);
                    // A hollow bound gets no red handles, only the yellow rotation point below,
                    // matching MouseMoveGroup, which handles only rotation and body drags.
                    if (!Selected.Prop.Hollow)
                    {
                        foreach (PointF point in Selected.destPoints)
                        {
                        
                            // Points are compared by value, so any handle lying at the same
                            // coordinates as point 9 is skipped too.
                            if (point!=Selected.destPoints[9])
                            {
                                Rectangle rect=new Rectangle((int)point.X-3, (int)point.Y-3, 6, 6);
                                g.FillRectangle(brush, rect);
                                g.DrawRectangle(p, rect);
                            }
                        }
                    }
                    // Point 9 is drawn as a yellow circle for every selection, marking the handle
                    // that rotates.
                    Rectangle centerRect=new Rectangle((int)Selected.destPoints[9].X-3, (int)Selected.destPoints[9].Y-3, 6, 6);
                    g.FillEllipse(centerBrush, centerRect);
                    g.DrawEllipse(p, centerRect);

                    p.Dispose();
                    brush.Dispose();
                    centerBrush.Dispose();
                }

                
            }
            else
            {
                // View mode leaves out hollow bounds, so only real shapes appear.
                foreach (Prim pr in ar)
                {
                    if(!pr.Prop.Hollow)
                    {
                        pr.DrawObject(g);
                    }
                }
            }

            // Grid lines and labels are painted over the shapes.
            DrawGrid(g);
        }

        /// <summary>
        /// Sends left presses to selection and editing, and all other buttons to the context menu.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The click takes the focus from the property grid's text, so the keys reach the shapes
            // again.
            if (TextHasFocus(PrimPropertyGrid))
            {
                pictureBox1.Focus();
            }
            // Middle and extra buttons also take the right-click path.
            if (e.Button==MouseButtons.Left)
            {
                LeftButtonDown(e);
            }
            else
            {
                RightButtonDown(e, sender);
            }
            // Any press counts as a change for the save prompt, whether or not anything was
            // edited.
            bChanged=true;
        }

        private void pictureBox1_MouseLeave(object sender, System.EventArgs e)
        {
            this.Cursor=Cursors.Arrow;
        }

        /// <summary>
        /// Without a press it only updates the cursor over handles. During a left drag it moves,
        /// resizes or rotates the selection: grouped shapes are handed to MouseMoveGroup, otherwise
        /// the pressed handle or a body drag decides what happens.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Hover feedback: a cross over the rotation point, a four-way arrow over other handles
            // except point 0, and an arrow elsewhere.
            if (!mouseDown)
            {
                this.Cursor=Cursors.Arrow;

                foreach (Prim pr in ar)
                {
                    foreach (PointF point in pr.destPoints)
                    {
                        // Point 0 is skipped by comparing coordinates, so a handle that coincides
                        // with it gets no cursor either.
                        if (e.X>point.X-3 & e.X<point.X+3 & e.Y>point.Y-3 &
                            e.Y<point.Y+3 & point != pr.destPoints[0])
                        {
                            if (point==pr.destPoints[9])
                            {
                                this.Cursor=Cursors.Cross;

                                // The break leaves only the inner loop, so a later shape whose
                                // handle is also under the cursor can set the cursor again.
                                break;
                            }
                            else
                            {
                                this.Cursor=Cursors.SizeAll;

                                break;
                            }

                        }
                    }
                }
            }
            else
            {
                // Without a selection a drag does nothing.
                if (Selected!=null)
                {
                    // Both the bound and members go to MouseMoveGroup, which acts only on a hollow
                    // selection, so a single member cannot be dragged away from its group.
                    if (Selected.Prop.bGroup)
                    {
                        MouseMoveGroup(e);
                    }
                    else
                    {
                        Point[] p = new Point[1];
                        if (inPoint)
                        {
                            // Handles 1 to 4 are top, right, bottom and left edges; 5 to 8 are
                            // corners starting top-left and going clockwise; 9 rotates.
                            // basPoints[5] is passed as the top-left corner in each resize.
                            switch (pointIndex)
                            {
                                case 0:
                                    break;
                                case 1:
                                    // Unrotated shapes compare the mouse with the handle directly
                                    // in screen pixels.
                                    if (Selected.Prop.Angle==0)
                                    {
                                        // The distance is measured from the handle, not from the
                                        // last mouse position, so moves too small for one step add
                                        // up until they cross it.
                                        float tempY=e.Y-Selected.basPoints[1].Y;
                                        // Nothing happens until the offset reaches one 0.1 m step.
                                        if (Math.Abs(tempY)>=0.1f*pixelY)
                                        {
                                            // Snaps to whole 0.1 m steps, cutting toward zero. At
                                            // 20 px/m a step is 2 px, so a 7 px drag becomes 3
                                            // steps, 6 px, or 0.3 m.
                                            int i=(int)(tempY/(0.1f*pixelY));
                                            tempY=i*0.1f*pixelY;
                                            // Shrinking is allowed only while the height is above
                                            // 1.5 m, and a step that would bring it to 1.5 m or
                                            // less is cancelled. Height 1.6 with a 0.2 m step
                                            // would give 1.4, so nothing changes. Moving the top
                                            // upward always grows the shape.
                                            if(Selected.Prop.Height > 1.5f || tempY<=0)
                                            {
                                                if(Selected.Prop.Height - tempY/pixelY <= 1.5f)
                                                {
                                                    tempY = 0;
                                                }
                                                    
                                                // The top edge moves by the step and the height
                                                // shrinks by the same amount, so the bottom stays
                                                // where it was.
                                                Selected.SetSize(Selected.basPoints[5].X, 
                                                    Selected.basPoints[5].Y+tempY, 
                                                    Selected.Prop.Width*pixelX, 
                                                    Selected.Prop.Height*pixelY-tempY,
                                                    pictWidth, pictHeight, pixelX, pixelY);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Rotated shapes first rotate the mouse point by the
                                        // shape's angle about centre, so the offset from the
                                        // handle is measured along the shape's own axes.
                                        p[0].X=e.X;
                                        p[0].Y=e.Y;

                                        matTemp.Reset();
                                        // Prepend with a freshly reset matrix gives a plain
                                        // rotation about centre.
                                        matTemp.RotateAt(Selected.Prop.Angle, centre, MatrixOrder.Prepend);
                                        matTemp.TransformPoints(p);
                                        // Reset again so that the shared matrix is the identity
                                        // before its next use.
                                        matTemp.Reset();

                                        float tempY=p[0].Y-Selected.basPoints[1].Y;
                                        if (Math.Abs(tempY)>=0.1f*pixelY)
                                        {
                                            int i=(int)(tempY/(0.1f*pixelY));
                                            tempY=i*0.1f*pixelY;
                                            if(Selected.Prop.Height > 1.5f || tempY<=0)
                                            {
                                                if(Selected.Prop.Height - tempY/pixelY <= 1.5f)
                                                {
                                                    tempY = 0;
                                                }
                                                Selected.SetSize(Selected.basPoints[5].X,
                                                    Selected.basPoints[5].Y+tempY, Selected.Prop.Z,
                                                    Selected.Prop.Width*pixelX, Selected.Prop.Height*pixelY-tempY,
                                                    Selected.Prop.Angle,
                                                    pictWidth, pictHeight, pixelX, pixelY, centre);
                                            }
                                        }
                                    }
                                    // Edge drags change the proportion, so the ratio is taken
                                    // again for later corner drags.
                                    ratio=Selected.Prop.Height/Selected.Prop.Width;
                                    break;
                                // Right edge: moving right grows the width and the left edge stays
                                // fixed.
                                case 2:
                                    if (Selected.Prop.Angle==0)
                                    {
                                        // The offset is in pixels. The limit below converts it to
                                        // metres before comparing it with 1.5.
                                        float tempX=e.X-Selected.basPoints[2].X;
                                        if (Math.Abs(tempX)>=0.1f*pixelX)
                                        {
                                            int i=(int)(tempX/(0.1f*pixelX));
                                            tempX=i*0.1f*pixelX;
                                            // Shrinking only while wider than 1.5 m, or any growth
                                            // to the right.
                                            if(Selected.Prop.Width > 1.5f || tempX>=0)
                                            {
                                                if(Selected.Prop.Width + tempX/pixelX <= 1.5f)
                                                {
                                                    tempX = 0;
                                                }
                                                Selected.SetSize(Selected.basPoints[5].X,
                                                    Selected.basPoints[5].Y,
                                                    Selected.Prop.Width*pixelX+tempX,
                                                    Selected.Prop.Height*pixelY,
                                                    pictWidth, pictHeight, pixelX, pixelY);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        p[0].X=e.X;
                                        p[0].Y=e.Y;

                                        matTemp.Reset();
                                        matTemp.RotateAt(Selected.Prop.Angle, centre, MatrixOrder.Prepend);
                                        matTemp.TransformPoints(p);
                                        matTemp.Reset();
                                        float tempX=p[0].X-Selected.basPoints[2].X;
                                        if (Math.Abs(tempX)>=0.1f*pixelX)
                                        {
                                            int i=(int)(tempX/(0.1f*pixelX));
                                            tempX=i*0.1f*pixelX;
                                            if(Selected.Prop.Width > 1.5f || tempX>=0)
                                            {
                                                if(Selected.Prop.Width + tempX/pixelX <= 1.5f)
                                                {
                                                    tempX = 0;
                                                }
                                                Selected.SetSize(Selected.basPoints[5].X,
                                                    Selected.basPoints[5].Y, Selected.Prop.Z,
                                                    Selected.Prop.Width*pixelX+tempX,
                                                    Selected.Prop.Height*pixelY, Selected.Prop.Angle,
                                                    pictWidth, pictHeight, pixelX, pixelY, centre);
                                            }
                                        }
                                    }
                                    ratio=Selected.Prop.Height/Selected.Prop.Width;
                                    break;
                                // Bottom edge: moving down grows the height while the top corner
                                // stays fixed.
                                case 3:
                                    if (Selected.Prop.Angle==0)
                                    {
                                        float tempY=e.Y-Selected.basPoints[3].Y;
                                        if (Math.Abs(tempY)>=0.1f*pixelY)
                                        {
                                            int i=(int)(tempY/(0.1f*pixelY));
                                            tempY=i*0.1f*pixelY;
                                            // Shrinking only while the height is above 1.5 m;
                                            // moving down always grows.
                                            if(Selected.Prop.Height > 1.5f || tempY>=0)
                                            {
                                                Selected.SetSize(Selected.basPoints[5].X,
                                                    Selected.basPoints[5].Y,
                                                    Selected.Prop.Width*pixelX,
                                                    Selected.Prop.Height*pixelY+tempY,
                                                    pictWidth, pictHeight, pixelX, pixelY);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        p[0].X=e.X;
                                        p[0].Y=e.Y;

                                        matTemp.Reset();
                                        matTemp.RotateAt(Selected.Prop.Angle, centre, MatrixOrder.Prepend);
                                        matTemp.TransformPoints(p);
                                        matTemp.Reset();

                                        float tempY=p[0].Y-Selected.basPoints[3].Y;
                                        if (Math.Abs(tempY)>=0.1f*pixelY)
                                        {
                                            int i=(int)(tempY/(0.1f*pixelY));
                                            tempY=i*0.1f*pixelY;
                                            if(Selected.Prop.Height > 1.5f || tempY>=0)
                                            {
                                                Selected.SetSize(Selected.basPoints[5].X,
                                                    Selected.basPoints[5].Y, Selected.Prop.Z,
                                                    Selected.Prop.Width*pixelX, Selected.Prop.Height*pixelY+tempY,
                                                    Selected.Prop.Angle,
                                                    pictWidth, pictHeight, pixelX, pixelY, centre);
                                            }
                                        }
                                    }
                                    ratio=Selected.Prop.Height/Selected.Prop.Width;
                                    break;
                                // Left edge: the corner moves by the step and the width changes by
                                // the opposite amount, so the right edge holds.
                                case 4:
                                    if (Selected.Prop.Angle==0)
                                    {
                                        float tempX=e.X-Selected.basPoints[4].X;
                                        if (Math.Abs(tempX)>=0.1f*pixelX)
                                        {
                                            int i=(int)(tempX/(0.1f*pixelX));
                                            tempX=i*0.1f*pixelX;
                                            if(Selected.Prop.Width > 1.5f || tempX<=0)
                                            {
                                                if(Selected.Prop.Width - tempX/pixelX <= 1.5f)
                                                {
                                                    tempX = 0;
                                                }
                                                // A negative step moves the left edge out and widens
                                                // the shape by the same number of pixels.
                                                Selected.SetSize(Selected.basPoints[5].X+tempX,
                                                    Selected.basPoints[5].Y,
                                                    Selected.Prop.Width*pixelX-tempX,
                                                    Selected.Prop.Height*pixelY,
                                                    pictWidth, pictHeight, pixelX, pixelY);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        p[0].X=e.X;
                                        p[0].Y=e.Y;

                                        matTemp.Reset();
                                        matTemp.RotateAt(Selected.Prop.Angle, centre, MatrixOrder.Prepend);
                                        matTemp.TransformPoints(p);
                                        matTemp.Reset();

                                        float tempX=p[0].X-Selected.basPoints[4].X;
                                        if (Math.Abs(tempX)>=0.1f*pixelX)
                                        {
                                            int i=(int)(tempX/(0.1f*pixelX));
                                            tempX=i*0.1f*pixelX;
                                            if(Selected.Prop.Width > 1.5f || tempX<=0)
                                            {
                                                if(Selected.Prop.Width - tempX/pixelX <= 1.5f)
                                                {
                                                    tempX = 0;
                                                }
                                                Selected.SetSize(Selected.basPoints[5].X+tempX,
                                                    Selected.basPoints[5].Y, Selected.Prop.Z,
                                                    Selected.Prop.Width*pixelX-tempX,
                                                    Selected.Prop.Height*pixelY,
                                                    Selected.Prop.Angle,
                                                    pictWidth, pictHeight, pixelX, pixelY, centre);
                                            }
                                        }
                                    }
                                    ratio=Selected.Prop.Height/Selected.Prop.Width;
                                    break;

                                // Top-left corner: proportional resize that keeps the bottom-right
                                // corner in place.
                                case 5:
                                    if (Selected.Prop.Angle==0)
                                    {
                                        // Only the X offset drives the change. The Y offset is
                                        // read but replaced from the ratio below.
                                        float tempX=e.X-Selected.basPoints[5].X;
                                        float tempY=e.Y-Selected.basPoints[5].Y;
                                        if (Math.Abs(tempX)>=0.1f*pixelX)
                                        {
                                            int i=(int)(tempX/(0.1f*pixelX));
                                            // Here the step is kept in metres (i × 0.1), unlike
                                            // the edge cases, which keep pixels.
                                            tempX=i*0.1f;
                                            // The height follows the width through ratio. With
                                            // ratio 0.5, a step of 2.3 m right shrinks the width
                                            // by 2.3 and the height by 1.15.
                                            tempY=tempX*ratio;
                                            if (Selected.Prop.Width > 1.5f || tempX<=0)
                                            {
                                                if (Selected.Prop.Height > 1.5f || tempY<=0)
                                                {
                                                    // Each axis is checked on its own, so if only one
                                                    // would fall to 1.5 m or below, only the other one
                                                    // changes in this step.
                                                    if(Selected.Prop.Width - tempX <= 1.5f)
                                                    {
                                                        tempX = 0;
                                                    }
                                                    if(Selected.Prop.Height - tempY <= 1.5f)
                                                    {
                                                        tempY = 0;
                                                    }

                                                    // This overload takes width and height in metres
                                                    // plus the ratio and a flag, while the corner stays
                                                    // in pixels.
                                                    Selected.SetSize(Selected.basPoints[5].X+tempX*pixelX,
                                                    Selected.basPoints[5].Y+tempY*pixelY,
                                                    Selected.Prop.Width-tempX, Selected.Prop.Height-tempY,
                                                    pictWidth, pictHeight, pixelX, pixelY, ratio, true);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        p[0].X=e.X;
                                        p[0].Y=e.Y;

                                        matTemp.Reset();
                                        matTemp.RotateAt(Selected.Prop.Angle, centre, MatrixOrder.Prepend);
                                        matTemp.TransformPoints(p);
                                        matTemp.Reset();

                                        float tempX=p[0].X-Selected.basPoints[5].X;
                                        float tempY=p[0].Y-Selected.basPoints[5].Y;
                                        if (Math.Abs(tempX)>=0.1f*pixelX)
                                        {
                                            int i=(int)(tempX/(0.1f*pixelX));
                                            tempX=i*0.1f;
                                            tempY=tempX*ratio;
                                            if (Selected.Prop.Width > 1.5f || tempX<=0)
                                            {
                                                if (Selected.Prop.Height > 1.5f || tempY<=0)
                                                {
                                                    if(Selected.Prop.Width - tempX <= 1.5f)
                                                    {
                                                        tempX = 0;
                                                    }
                                                    if(Selected.Prop.Height - tempY <= 1.5f)
                                                    {
                                                        tempY = 0;
                                                    }
                                                    Selected.SetSize(Selected.basPoints[5].X+tempX*pixelX,
                                                        Selected.basPoints[5].Y+tempY*pixelY,
                                                        Selected.Prop.Z, Selected.Prop.Width-tempX, Selected.Prop.Height-tempY,
                                                        Selected.Prop.Angle,
                                                        pictWidth, pictHeight, pixelX, pixelY, centre, ratio, true);
                                                }
                                            }
                                        }
                                    }
                                    break;
                                // Top-right corner: moving right grows the width and raises the
                                // top by the matching amount.
                                case 6:
                                    if (Selected.Prop.Angle==0)
                                    {
                                        float tempX=e.X-Selected.basPoints[6].X;
                                        float tempY=e.Y-Selected.basPoints[6].Y;
                                        if (Math.Abs(tempX)>=0.1f*pixelX)
                                        {
                                            int i=(int)(tempX/(0.1f*pixelX));
                                            tempX=i*0.1f;
                                            // The sign is flipped because moving this corner right
                                            // makes the shape taller by moving its top edge up.
                                            tempY=(-tempX)*ratio;
                                            if (Selected.Prop.Width > 1.5f || tempX>=0)
                                            {
                                                if (Selected.Prop.Height > 1.5f || tempY<=0)
                                                {
                                                    if(Selected.Prop.Width + tempX <= 1.5f)
                                                    {
                                                        tempX = 0;
                                                    }
                                                    if(Selected.Prop.Height - tempY <= 1.5f)
                                                    {
                                                        tempY = 0;
                                                    }
                                                    Selected.SetSize(Selected.basPoints[5].X,
                                                        Selected.basPoints[5].Y+tempY*pixelY,
                                                        Selected.Prop.Width+tempX, Selected.Prop.Height-tempY,
                                                        pictWidth, pictHeight, pixelX, pixelY, ratio, true);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        p[0].X=e.X;
                                        p[0].Y=e.Y;

                                        matTemp.Reset();
                                        matTemp.RotateAt(Selected.Prop.Angle, centre, MatrixOrder.Prepend);
                                        matTemp.TransformPoints(p);
                                        matTemp.Reset();

                                        float tempX=p[0].X-Selected.basPoints[6].X;
                                        float tempY=p[0].Y-Selected.basPoints[6].Y;
                                        if (Math.Abs(tempX)>=0.1f*pixelX)
                                        {
                                            int i=(int)(tempX/(0.1f*pixelX));
                                            tempX=i*0.1f;
                                            tempY=(-tempX)*ratio;
                                            if (Selected.Prop.Width > 1.5f || tempX>=0)
                                            {
                                                if (Selected.Prop.Height > 1.5f || tempY<=0)
                                                {
                                                    if(Selected.Prop.Width + tempX <= 1.5f)
                                                    {
                                                        tempX = 0;
                                                    }
                                                    if(Selected.Prop.Height - tempY <= 1.5f)
                                                    {
                                                        tempY = 0;
                                                    }
                                                    Selected.SetSize(Selected.basPoints[5].X,
                                                        Selected.basPoints[5].Y+tempY*pixelY,
                                                        Selected.Prop.Z, Selected.Prop.Width+tempX,
                                                        Selected.Prop.Height-tempY,
                                                        Selected.Prop.Angle,
                                                        pictWidth, pictHeight, pixelX, pixelY, centre, ratio, true);
                                                }
                                            }
                                        }
                                    }
                                    break;
                                // Bottom-right corner: width and height both grow with a rightward
                                // drag, and the top-left stays fixed.
                                case 7:
                                    if (Selected.Prop.Angle==0)
                                    {
                                        float tempX=e.X-Selected.basPoints[7].X;
                                        float tempY=e.Y-Selected.basPoints[7].Y;
                                        if (Math.Abs(tempX)>=0.1f*pixelX)
                                        {
                                            int i=(int)(tempX/(0.1f*pixelX));
                                            tempX=i*0.1f;
                                            // The same sign on both axes, since moving this corner
                                            // right and down enlarges the shape.
                                            tempY=tempX*ratio;
                                            if (Selected.Prop.Width > 1.5f || tempX>=0)
                                            {
                                                if (Selected.Prop.Height > 1.5f || tempY>=0)
                                                {
                                                    if(Selected.Prop.Width + tempX <= 1.5f)
                                                    {
                                                        tempX = 0;
                                                    }
                                                    if(Selected.Prop.Height + tempY <= 1.5f)
                                                    {
                                                        tempY = 0;
                                                    }
                                                    Selected.SetSize(Selected.basPoints[5].X,
                                                        Selected.basPoints[5].Y, Selected.Prop.Width+tempX,
                                                        Selected.Prop.Height+tempY,
                                                        pictWidth, pictHeight, pixelX, pixelY, ratio, true);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        p[0].X=e.X;
                                        p[0].Y=e.Y;

                                        matTemp.Reset();
                                        matTemp.RotateAt(Selected.Prop.Angle, centre, MatrixOrder.Prepend);
                                        matTemp.TransformPoints(p);
                                        matTemp.Reset();

                                        float tempX=p[0].X-Selected.basPoints[7].X;
                                        float tempY=p[0].Y-Selected.basPoints[7].Y;
                                        if (Math.Abs(tempX)>=0.1f*pixelX)
                                        {
                                            int i=(int)(tempX/(0.1f*pixelX));
                                            tempX=i*0.1f;
                                            tempY=tempX*ratio;
                                            if (Selected.Prop.Width > 1.5f || tempX>=0)
                                            {
                                                if (Selected.Prop.Height > 1.5f || tempY>=0)
                                                {
                                                    if(Selected.Prop.Width + tempX <= 1.5f)
                                                    {
                                                        tempX = 0;
                                                    }
                                                    if(Selected.Prop.Height + tempY <= 1.5f)
                                                    {
                                                        tempY = 0;
                                                    }
                                                    Selected.SetSize(Selected.basPoints[5].X,
                                                        Selected.basPoints[5].Y, Selected.Prop.Z,
                                                        Selected.Prop.Width+tempX, Selected.Prop.Height+tempY,
                                                        Selected.Prop.Angle,
                                                        pictWidth, pictHeight, pixelX, pixelY, centre, ratio, true);
                                                }
                                            }
                                        }
                                    }
                                    break;
                                // Bottom-left corner: the left edge moves with the drag and the
                                // height changes the opposite way.
                                case 8:
                                    if (Selected.Prop.Angle==0)
                                    {
                                        float tempX=e.X-Selected.basPoints[8].X;
                                        float tempY=e.Y-Selected.basPoints[8].Y;
                                        if (Math.Abs(tempX)>=0.1f*pixelX)
                                        {
                                            int i=(int)(tempX/(0.1f*pixelX));
                                            tempX=i*0.1f;
                                            // A leftward step (negative) moves the corner left and
                                            // grows the height by the matching amount.
                                            tempY=(-tempX)*ratio;
                                            if (Selected.Prop.Width > 1.5f || tempX<=0)
                                            {
                                                if (Selected.Prop.Height > 1.5f || tempY>=0)
                                                {
                                                    if(Selected.Prop.Width - tempX <= 1.5f)
                                                    {
                                                        tempX = 0;
                                                    }
                                                    if(Selected.Prop.Height + tempY <= 1.5f)
                                                    {
                                                        tempY = 0;
                                                    }
                                                    Selected.SetSize(Selected.basPoints[5].X+tempX*pixelX,
                                                        Selected.basPoints[5].Y, Selected.Prop.Width-tempX,
                                                        Selected.Prop.Height+tempY,
                                                        pictWidth, pictHeight, pixelX, pixelY, ratio, true);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        p[0].X=e.X;
                                        p[0].Y=e.Y;

                                        matTemp.Reset();
                                        matTemp.RotateAt(Selected.Prop.Angle, centre, MatrixOrder.Prepend);
                                        matTemp.TransformPoints(p);
                                        matTemp.Reset();

                                        float tempX=p[0].X-Selected.basPoints[8].X;
                                        float tempY=p[0].Y-Selected.basPoints[8].Y;
                                        if (Math.Abs(tempX)>=0.1f*pixelX)
                                        {
                                            int i=(int)(tempX/(0.1f*pixelX));
                                            tempX=i*0.1f;
                                            tempY=(-tempX)*ratio;
                                            if (Selected.Prop.Width > 1.5f || tempX<=0)
                                            {
                                                if (Selected.Prop.Height > 1.5f || tempY>=0)
                                                {
                                                    if(Selected.Prop.Width - tempX <= 1.5f)
                                                    {
                                                        tempX = 0;
                                                    }
                                                    if(Selected.Prop.Height + tempY <= 1.5f)
                                                    {
                                                        tempY = 0;
                                                    }
                                                    Selected.SetSize(Selected.basPoints[5].X+tempX*pixelX,
                                                        Selected.basPoints[5].Y, Selected.Prop.Z,
                                                        Selected.Prop.Width-tempX, Selected.Prop.Height+tempY,
                                                        Selected.Prop.Angle,
                                                        pictWidth, pictHeight, pixelX, pixelY, centre, ratio, true);
                                                }
                                            }
                                        }
                                    }
                                    break;
                                

                                // Rotation: the angle of the line from the shape's centre to the
                                // mouse, in degrees counter-clockwise with screen Y flipped, taken
                                // quadrant by quadrant from Math.Atan.
                                case 9:
                                    Selected.matScal.Reset();

                                    // Up and to the right: 30 px right and 30 px up gives atan(1)
                                    // = 45°.
                                    if (e.X > Selected.basPoints[0].X & e.Y < Selected.basPoints[0].Y)
                                    {
                                        // 57.29578 is degrees per radian.
                                        Selected.Prop.Angle= (float)(Math.Atan((-e.Y+Selected.basPoints[0].Y)/(e.X-Selected.basPoints[0].X)));
                                        Selected.Prop.Angle*=57.29578f;
                                    }

                                    // Up and to the left: the same offsets mirrored give 180 - 45
                                    // = 135°.
                                    if (e.X < Selected.basPoints[0].X & e.Y < Selected.basPoints[0].Y)
                                    {
                                        Selected.Prop.Angle= (float)(Math.Atan((-e.Y+Selected.basPoints[0].Y)/(-e.X+Selected.basPoints[0].X)));
                                        Selected.Prop.Angle*=57.29578f;
                                        Selected.Prop.Angle=180-Selected.Prop.Angle;
                                    }

                                    // Down and to the left: 45 + 180 = 225°.
                                    if (e.X < Selected.basPoints[0].X & e.Y > Selected.basPoints[0].Y)
                                    {
                                        Selected.Prop.Angle=(float )(Math.Atan((e.Y-Selected.basPoints[0].Y)/(-e.X+Selected.basPoints[0].X)));
                                        Selected.Prop.Angle*=57.29578f;
                                        Selected.Prop.Angle+=180;
                                    }

                                    // Down and to the right: 360 - 45 = 315°. When the mouse is
                                    // level with or directly above or below the centre, no branch
                                    // matches and the angle keeps its last value.
                                    if (e.X > Selected.basPoints[0].X & e.Y > Selected.basPoints[0].Y)
                                    {
                                        Selected.Prop.Angle=(float)(Math.Atan((e.Y-Selected.basPoints[0].Y)/(e.X-Selected.basPoints[0].X)));
                                        Selected.Prop.Angle*=57.29578f;
                                        Selected.Prop.Angle=360-Selected.Prop.Angle;
                                    }
                                    // Rebuilt from the unchanged centre and size with the new
                                    // angle, so the shape turns in place.
                                    Selected.SetSize(((Selected.Prop.X-0.5f*Selected.Prop.Width+0.5f*pictWidth/pixelX)*pixelX),
                                        (0.5f*pictHeight/pixelY-Selected.Prop.Y-0.5f*Selected.Prop.Height) *pixelY,
                                        Selected.Prop.Z,
                                        Selected.Prop.Width*pixelX, Selected.Prop.Height*pixelY,
                                        Selected.Prop.Angle, pictWidth, pictHeight, pixelX, pixelY);
                                    centre.X = Selected.basPoints[0].X;
                                    centre.Y = Selected.basPoints[0].Y;
                                    break;
                            }
                        }
                        else
                        {
                            // Body drag: the shape moves by the mouse change since the last event,
                            // added to its current top-left corner.
                            this.Cursor=Cursors.Cross;

                            if (Selected.Prop.Angle==0)
                            {
                                // The move is in pixels, with no 0.1 m snapping, unlike the handle
                                // drags.
                                float tempX=e.X-oldMouse.X;
                                float tempY=e.Y-oldMouse.Y;

                                Selected.SetSize(((Selected.Prop.X-0.5f*Selected.Prop.Width+0.5f*pictWidth/pixelX)*pixelX)+tempX,
                                    ((0.5f*pictHeight/pixelY-Selected.Prop.Y-0.5f*Selected.Prop.Height) *pixelY)+tempY,
                                    Selected.Prop.Width*pixelX, Selected.Prop.Height*pixelY,
                                    pictWidth, pictHeight, pixelX, pixelY);
                            }
                            else //поворот
                            {
                                // Rotated shapes use the overload that keeps Z and the angle.
                                float tempX=e.X-oldMouse.X;
                                float tempY=e.Y-oldMouse.Y;

                                Selected.SetSize(((Selected.Prop.X-0.5f*Selected.Prop.Width+0.5f*pictWidth/pixelX)*pixelX)+tempX,
                                    ((0.5f*pictHeight/pixelY-Selected.Prop.Y-0.5f*Selected.Prop.Height) *pixelY)+tempY,
                                    Selected.Prop.Z,
                                    Selected.Prop.Width*pixelX, Selected.Prop.Height*pixelY,
                                    Selected.Prop.Angle, pictWidth, pictHeight, pixelX, pixelY);
                                
                                // The pivot follows a rotated shape, so later rotated handle drags
                                // measure about its new centre.
                                centre.X = Selected.basPoints[0].X;
                                centre.Y = Selected.basPoints[0].Y;
                            }
                        }
                        // Stored after each step, so every event adds only its own change.
                        oldMouse.X=e.X;
                        oldMouse.Y=e.Y;
                        pictureBox1.Invalidate();
                    }
                }
            }
        }
        /// <summary>
        /// Drags a group through its bound. Handle 9 rotates the bound and every member about the
        /// bound's centre. A body drag moves the bound and all members by the mouse change. Other
        /// handles do nothing, and when the selection is a member rather than the bound nothing
        /// moves at all.
        /// </summary>
        private void MouseMoveGroup(MouseEventArgs e)
        {
            // Only the bound can move the group; a selected member only triggers the repaint
            // below.
            if(Selected.Prop.Hollow)
            {
                if (inPoint)
                {
                    switch (pointIndex)
                    {
                        case 0:
                            break;
                        // The angle is computed as for a single shape, here from the bound's
                        // centre to the mouse.
                        case 9:
                            Selected.matScal.Reset();

                            if (e.X > Selected.basPoints[0].X & e.Y < Selected.basPoints[0].Y)
                            {
                                Selected.Prop.Angle= (float)(Math.Atan((-e.Y+Selected.basPoints[0].Y)/(e.X-Selected.basPoints[0].X)));
                                Selected.Prop.Angle*=57.29578f;
                            }

                            if (e.X < Selected.basPoints[0].X & e.Y < Selected.basPoints[0].Y)
                            {
                                Selected.Prop.Angle= (float)(Math.Atan((-e.Y+Selected.basPoints[0].Y)/(-e.X+Selected.basPoints[0].X)));
                                Selected.Prop.Angle*=57.29578f;
                                Selected.Prop.Angle=180-Selected.Prop.Angle;
                            }

                            if (e.X < Selected.basPoints[0].X & e.Y > Selected.basPoints[0].Y)
                            {
                                Selected.Prop.Angle=(float )(Math.Atan((e.Y-Selected.basPoints[0].Y)/(-e.X+Selected.basPoints[0].X)));
                                Selected.Prop.Angle*=57.29578f;
                                Selected.Prop.Angle+=180;
                            }

                            if (e.X > Selected.basPoints[0].X & e.Y > Selected.basPoints[0].Y)
                            {
                                Selected.Prop.Angle=(float)(Math.Atan((e.Y-Selected.basPoints[0].Y)/(e.X-Selected.basPoints[0].X)));
                                Selected.Prop.Angle*=57.29578f;
                                Selected.Prop.Angle=360-Selected.Prop.Angle;
                            }
                            // The bound is last in Group, so every member is placed while the
                            // bound is still at its old state. Rotation keeps the centre in place,
                            // so the pivot is the same for all of them.
                            foreach(Prim pr in Group)
                            {
                                centre.X = Selected.basPoints[0].X;
                                centre.Y = Selected.basPoints[0].Y;
                                // The bound takes the group angle directly; each member keeps its
                                // own angle, with the group angle applied about centre.
                                if(pr.Prop.Hollow)
                                {
                                    pr.SetSize(pr.rect0.X, pr.rect0.Y, 
                                        pr.Prop.Z, 
                                        pr.Prop.Width*pixelX, pr.Prop.Height*pixelY, Selected.Prop.Angle, 
                                        pictWidth, pictHeight, pixelX, pixelY);
                                }
                                else
                                {
                                    // rect0 stays as it is, so rotating changes only the angle
                                    // applied around the pivot.
                                    pr.SetSize(pr.rect0.X, pr.rect0.Y,
                                        pr.Prop.Z,
                                        pr.Prop.Width*pixelX, pr.Prop.Height*pixelY, pr.Prop.Angle, Selected.Prop.Angle, 
                                        pictWidth, pictHeight, pixelX, pixelY, centre);
                                }
                            }
                            break;
                    }
                }
                else
                {
                    this.Cursor=Cursors.Cross;
                
                    // The change is taken once and applied to every entry, so all shapes move
                    // together.
                    float tempX = e.X-oldMouse.X;
                    float tempY = e.Y-oldMouse.Y;
                    // Members receive the pivot from before this step, since centre is moved to
                    // the bound's new centre only after the loop.
                    foreach(Prim pr in Group)   
                    {
                        if(pr.Prop.Hollow)
                        {
                            pr.SetSize(pr.rect0.X+tempX, pr.rect0.Y+tempY, 
                                pr.Prop.Z, 
                                pr.Prop.Width*pixelX, pr.Prop.Height*pixelY, Selected.Prop.Angle, 
                                pictWidth, pictHeight, pixelX, pixelY);
                        }
                        else
                        {
                            pr.SetSize(pr.rect0.X+tempX, pr.rect0.Y+tempY, 
                                pr.Prop.Z,
                                pr.Prop.Width*pixelX, pr.Prop.Height*pixelY, pr.Prop.Angle,
                                Selected.Prop.Angle, 
                                pictWidth, pictHeight, pixelX, pixelY, centre);
                        }
                    }
                    // The pivot follows the bound, ready for the next step or rotation.
                    centre.X = Selected.basPoints[0].X;
                    centre.Y = Selected.basPoints[0].Y;
                }
                // Updated only when the bound was being dragged.
                oldMouse.X=e.X;
                oldMouse.Y=e.Y;
            }
            pictureBox1.Invalidate();
        }
        
        /// <summary>
        /// Any button ends a drag.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            mouseDown=false;
        }

        /// <summary>
        /// Any text data is accepted, including text from other programs. DragDrop turns every
        /// string other than the two known tags into an ellipse.
        /// </summary>
        private void pictureBox1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect=DragDropEffects.Copy;
            }
            else
            {
                e.Effect=DragDropEffects.None;
            }
        }

        /// <summary>
        /// Creates a shape of the dragged kind with its top-left corner at the drop point, sets its
        /// metre position and adds it on top of the drawing order. The new shape is not selected.
        /// </summary>
        private void pictureBox1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            Point p;
            // Drag-drop coordinates are in screen pixels, so they are converted to the picture
            // box.
            p=pictureBox1.PointToClient(new Point(e.X, e.Y));

            Prim pr;
            // "Rect" and "Trian" are the palette label Tags; anything else becomes an ellipse.
            if (((string)e.Data.GetData(DataFormats.Text))=="Rect")
            {
                pr = new Rect(pictWidth, pictHeight, pixelX, pixelY);
            }
            else if (((string)e.Data.GetData(DataFormats.Text))=="Trian")
            {
                pr = new Trian(pictWidth, pictHeight, pixelX, pixelY);
            }
            else
            {
                pr = new Ellip(pictWidth, pictHeight, pixelX, pixelY);
            }

            // Metre X of the centre relative to the canvas centre. A drop at 450 px on an 800 px
            // canvas at 10 px/m with width 4 gives 45 + 2 - 40 = 7 m.
            pr.Prop.X=p.X/pixelX+0.5f*pr.Prop.Width-0.5f*pictWidth/pixelX;
            pr.Prop.Y=0.5f*pictHeight/pixelY-(p.Y/pixelY+pr.Prop.Height);

            // The drop point is passed as the top-left pixel corner, and the new shape's default
            // metre size is converted to pixels.
            pr.SetSize(p.X, p.Y, pr.Prop.Width*pixelX, pr.Prop.Height*pixelY,
                pictWidth, pictHeight, pixelX, pixelY);

            // Appended last, so its Z is the old count and it is drawn on top.
            AddToList(ref pr);

            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Before the caller gets the list back, any group is dissolved, so the bound leaves ar and
        /// members carry their full angle. The save question is asked only after a mouse edit, and
        /// closing always continues.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Same rebuild as UnGroup on the bound, done here because Selected may be anything at
            // close time.
            if(Group.Count != 0)
            {
                foreach(Prim pr in Group)
                {
                    pr.Prop.bGroup = false;
                    // Each member's top-left is rebuilt from its centre, and the group angle is
                    // added to its own angle.
                    pr.SetSize((pr.destPoints[0].X)-0.5f * pr.rect0.Width, (pr.destPoints[0].Y)-0.5f * pr.rect0.Height, 
                        pr.rect0.Width, pr.rect0.Height, 
                        pr.Prop.Angle+groupBound.Prop.Angle, 
                        pictWidth, pictHeight, pixelX, pixelY); 
                }
                RemoveFromList(ar.IndexOf(groupBound));
                Group.Clear();
            }
            // Result becomes 1 only for Yes; No, or no change at all, leaves it 0.
            if (bChanged)
            {
                DialogResult dr = MessageBox.Show("Сохранить внесенные изменения ?", " ", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                switch (dr)
                {
                    case DialogResult.Yes:
                        Result=1;//save
                        break;
                    case DialogResult.No:
                        Result=0;//not save
                        break;
                }
            }
            else
            {
                // Nothing was edited, so the caller is told not to save.
                Result = 0;
            }
            
        }

        private void PrimPropertyGrid_SelectedGridItemChanged(object sender,SelectedGridItemChangedEventArgs e)
        {
        }
       
        /// <summary>
        /// Empties the shape list, which is the caller's list too, and the group, and drops the
        /// selection. The clipboard and its copies survive, so paste still works afterwards.
        /// </summary>
        private void ClearAllToolStripMenuItem_Click(object sender, System.EventArgs e)
        {

            // The old bound is no longer in ar; the next grouping or paste replaces it.
            ar.Clear();
            Group.Clear();
            if (Selected!=null)
            {
                Selected.selected=false;
                Selected=null;
            }

            pictureBox1.Invalidate();
        }
        
        /// <summary>
        /// Copies the selection. For a bound, detached copies of every member and the bound go to
        /// GroupTemp and Clipped is pointed at the bound as a marker. For a single shape, Clipped
        /// becomes a new detached shape with the same kind, type, activity, position, size and
        /// angle.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if(Selected !=null)
            {
                // A hollow selection means the whole group is copied.
                if(Selected.Prop.Hollow)
                {
                    // Clipped holds the live bound; paste checks only its Hollow flag and then
                    // reads GroupTemp.
                    Clipped = groupBound;

                    if(GroupTemp.Count != 0)
                    {
                        GroupTemp.Clear();
                    }

                    Prim tempPr;
                    foreach (Prim pr in Group)
                    {
                        // The shape class comes from the TypeGeom text; any value other than the
                        // two checked gives an ellipse.
                        if (pr.Prop.TypeGeom == "Прямоугольник")
                        {
                            tempPr = new Rect(pictWidth, pictHeight, pixelX, pixelY);
                        }
                        else if (pr.Prop.TypeGeom == "Треугольник")
                        {
                            tempPr = new Trian(pictWidth, pictHeight, pixelX, pixelY);
                        }
                        else
                        {
                            tempPr = new Ellip(pictWidth, pictHeight, pixelX, pixelY);
                        }
                        // Only these four properties are copied directly; position, size and
                        // angles come through SetSize below.
                        tempPr.Prop.TypeObject = pr.Prop.TypeObject;
                        tempPr.Prop.Active = pr.Prop.Active;
                        tempPr.Prop.bGroup = pr.Prop.bGroup;
                        tempPr.Prop.Hollow = pr.Prop.Hollow;
                        GroupTemp.Add(tempPr);
                        // The copied bound takes the group angle as its own.
                        if(pr.Prop.Hollow)
                        {
                            tempPr.SetSize(pr.rect0.X ,
                                           pr.rect0.Y,
                                           pr.Prop.Z,
                                           pr.Prop.Width*pixelX, pr.Prop.Height*pixelY,
                                           pr.Prop.Angle, 
                                           pictWidth, pictHeight, pixelX, pixelY);
                        }
                        else//prim
                        {
                            // Members are rebuilt with their own angle plus the group angle about
                            // the bound's centre, matching how the live members are placed.
                            centre.X=groupBound.basPoints[0].X;
                            centre.Y=groupBound.basPoints[0].Y;
                            tempPr.SetSize(pr.rect0.X,
                                           pr.rect0.Y,
                                           pr.Prop.Z,
                                           pr.Prop.Width*pixelX, pr.Prop.Height*pixelY,
                                           pr.Prop.Angle,
                                           groupBound.Prop.Angle, 
                                           pictWidth, pictHeight, pixelX, pixelY, centre);
                        }
                    }
                }
                else
                {
                    // Single shape: a new object of the same kind, so later edits to the original
                    // do not change the clipboard.
                    if (Selected.Prop.TypeGeom == "Прямоугольник")
                    {
                        Clipped = new Rect(pictWidth, pictHeight, pixelX, pixelY);
                    }
                    else if (Selected.Prop.TypeGeom == "Треугольник")
                    {
                        Clipped = new Trian(pictWidth, pictHeight, pixelX, pixelY);
                    }
                    else
                    {
                        Clipped = new Ellip(pictWidth, pictHeight, pixelX, pixelY);
                    }
                    Clipped.Prop.TypeObject = Selected.Prop.TypeObject;
                    Clipped.Prop.Active = Selected.Prop.Active;

                    // Rebuilt from the metre centre with the same conversion used for grid edits.
                    Clipped.SetSize(((Selected.Prop.X-0.5f*Selected.Prop.Width+0.5f*pictWidth/pixelX)*pixelX),
                                    ((0.5f*pictHeight/pixelY-Selected.Prop.Y-0.5f*Selected.Prop.Height) *pixelY),
                                    Selected.Prop.Z,
                                    Selected.Prop.Width*pixelX, Selected.Prop.Height*pixelY, Selected.Prop.Angle,
                                    pictWidth, pictHeight, pixelX, pixelY);
                }
                
                // Only the Edit menu item is enabled here. The toolbar and context menu items are
                // updated by their own handlers.
                pasteToolStripMenuItem.Enabled=true;
            }
        }

        /// <summary>
        /// Pastes the clipboard. A group paste first dissolves any existing group, since only one
        /// group exists at a time, then builds new shapes from GroupTemp and makes them the group,
        /// with the new bound selected. A single paste adds one new shape of the copied size and
        /// angle and selects it. The target is the cursor when Ctrl is held, which includes the
        /// Ctrl+V shortcut, and otherwise the last left-press point.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if(Clipped !=null)
            {
                // A hollow clipboard stands for a copied group.
                if(Clipped.Prop.Hollow)//группировка
                {
                    float tempAngle;
                    // The copied bound is the last entry, so its angle is the group angle for
                    // every pasted member.
                    tempAngle = ((Prim)GroupTemp[GroupTemp.Count-1]).Prop.Angle;
                    // The existing members are freed with their absolute angles. The old bound
                    // stays in ar until the new bound replaces it below.
                    if(Group.Count != 0)
                    {
                        foreach(Prim pr in Group)
                        {
                            pr.Prop.bGroup = false;
                            pr.SetSize((pr.destPoints[0].X)-0.5f * pr.rect0.Width, (pr.destPoints[0].Y)-0.5f * pr.rect0.Height, 
                                pr.rect0.Width, pr.rect0.Height, 
                                pr.Prop.Angle+groupBound.Prop.Angle, 
                                pictWidth, pictHeight, pixelX, pixelY); 
                        }
                        
                        Group.Clear();
                    }
                    Prim tempPr;
                    // Each copy is added to ar and to Group in the copied order, so the new bound
                    // ends up last in Group as well.
                    foreach (Prim pr in GroupTemp)
                    {
                        if (pr.Prop.TypeGeom == "Прямоугольник")
                        {
                            tempPr = new Rect(pictWidth, pictHeight, pixelX, pixelY);
                        }
                        else if (pr.Prop.TypeGeom == "Треугольник")
                        {
                            tempPr = new Trian(pictWidth, pictHeight, pixelX, pixelY);
                        }
                        else
                        {
                            tempPr = new Ellip(pictWidth, pictHeight, pixelX, pixelY);
                        }
                        tempPr.Prop.TypeObject = pr.Prop.TypeObject;
                        tempPr.Prop.Active = pr.Prop.Active;
                        tempPr.Prop.bGroup = pr.Prop.bGroup;
                        tempPr.Prop.Hollow = pr.Prop.Hollow;
                        // Added before SetSize, so the Z passed into SetSize is the new list
                        // index.
                        AddToList(ref tempPr);
                        
                        Group.Add(tempPr);
                        
                        if(pr.Prop.Hollow)
                        {
                            // Only Ctrl alone counts. Ctrl+V leaves Ctrl down, so the keyboard
                            // paste lands at the cursor, and a menu or toolbar click lands at
                            // oldMouse.
                            if (Control.ModifierKeys == Keys.Control)
                            {
                                this.Cursor=new Cursor(Cursor.Current.Handle);
                                tempPr.SetSize(pictureBox1.PointToClient(Cursor.Position).X-0.5f * pr.Prop.Width * pixelX, pictureBox1.PointToClient(Cursor.Position).Y-0.5f * pr.Prop.Height * pixelY, tempPr.Prop.Z,
                                           pr.Prop.Width*pixelX, pr.Prop.Height*pixelY,
                                           pr.Prop.Angle,pictWidth, pictHeight, pixelX, pixelY);
                            }
                            else
                            {
                                // The new bound is centred on the target by taking half its pixel
                                // size off the point.
                                tempPr.SetSize(oldMouse.X-0.5f * pr.Prop.Width * pixelX, oldMouse.Y-0.5f * pr.Prop.Height*pixelY, tempPr.Prop.Z,
                                           pr.Prop.Width*pixelX, pr.Prop.Height*pixelY,
                                           pr.Prop.Angle, pictWidth, pictHeight, pixelX, pixelY);
                            }
                            centre.X = tempPr.basPoints[0].X;
                            centre.Y = tempPr.basPoints[0].Y;
                            // The old bound leaves ar here; Z is renumbered and groupBound then
                            // refers to the new bound.
                            if(ar.Contains(groupBound))
                            {
                                RemoveFromList(ar.IndexOf(groupBound));
                            }
                            groupBound = tempPr;

                        }
                        else//prim
                        {
                            // The pivot is the target point, which is also the new bound's centre.
                            if (Control.ModifierKeys==Keys.Control)
                            {
                                centre.X = pictureBox1.PointToClient(Cursor.Position).X;
                                centre.Y = pictureBox1.PointToClient(Cursor.Position).Y;
                                this.Cursor=new Cursor(Cursor.Current.Handle);
                                // Each member keeps its offset from the copied bound's centre. A
                                // bound centre of (300,200) and a member centre of (260,220),
                                // pasted at (500,400), place the member's centre at (460,420).
                                tempPr.SetSize(pictureBox1.PointToClient(Cursor.Position).X-0.5f * pr.rect0.Width-(((Prim)GroupTemp[GroupTemp.Count-1]).basPoints[0].X-pr.basPoints[0].X),
                                               pictureBox1.PointToClient(Cursor.Position).Y-0.5f * pr.rect0.Height-(((Prim)GroupTemp[GroupTemp.Count-1]).basPoints[0].Y-pr.basPoints[0].Y),
                                               tempPr.Prop.Z,
                                               pr.Prop.Width*pixelX, pr.Prop.Height*pixelY,
                                               pr.Prop.Angle, tempAngle,
                                               pictWidth, pictHeight, pixelX, pixelY, centre);
                            }
                            else
                            {
                                centre.X = oldMouse.X;
                                centre.Y = oldMouse.Y;
                                tempPr.SetSize(oldMouse.X-0.5f * pr.Prop.Width * pixelX-(((Prim)GroupTemp[GroupTemp.Count-1]).basPoints[0].X-pr.basPoints[0].X),
                                               oldMouse.Y-0.5f * pr.Prop.Height * pixelY-(((Prim)GroupTemp[GroupTemp.Count-1]).basPoints[0].Y-pr.basPoints[0].Y),
                                               tempPr.Prop.Z,
                                               pr.Prop.Width*pixelX, pr.Prop.Height*pixelY,
                                               pr.Prop.Angle, tempAngle,
                                               pictWidth, pictHeight, pixelX, pixelY, centre);
                            }
                        }
                    }
                    // Clipped now marks the new group, so the next paste copies GroupTemp again.
                    Clipped = groupBound;

                    if(Selected!=null)
                    {
                        Selected.selected=false;
                    }

                    Selected=groupBound;
                    Selected.selected=true;

                    centre.X = Selected.basPoints[0].X;
                    centre.Y = Selected.basPoints[0].Y;
                }
                else
                {
                    // Single shape: a new object each time, so repeated pastes add separate
                    // shapes.
                    Prim tempPr;
                    if (Clipped.Prop.TypeGeom == "Прямоугольник")
                    {
                        tempPr = new Rect(pictWidth, pictHeight, pixelX, pixelY);
                    }
                    else if (Clipped.Prop.TypeGeom == "Треугольник")
                    {
                        tempPr = new Trian(pictWidth, pictHeight, pixelX, pixelY);
                    }
                    else
                    {
                        tempPr = new Ellip(pictWidth, pictHeight, pixelX, pixelY);
                    }
                    tempPr.Prop.TypeObject = Clipped.Prop.TypeObject;
                    tempPr.Prop.Active = Clipped.Prop.Active;
                    AddToList(ref tempPr);
                    // Ctrl alone means the keyboard shortcut, so the shape is centred at the
                    // cursor.
                    if (Control.ModifierKeys==Keys.Control)
                    {
                        this.Cursor=new Cursor(Cursor.Current.Handle);
                        tempPr.SetSize(pictureBox1.PointToClient(Cursor.Position).X-0.5f * Clipped.Prop.Width*pixelX,
                                    pictureBox1.PointToClient(Cursor.Position).Y-0.5f * Clipped.Prop.Height*pixelY,
                                       tempPr.Prop.Z,
                                        Clipped.Prop.Width*pixelX, Clipped.Prop.Height*pixelY,
                                        Clipped.Prop.Angle, pictWidth, pictHeight, pixelX, pixelY);
                    }
                    else
                    {
                        tempPr.SetSize(oldMouse.X-0.5f * Clipped.Prop.Width*pixelX, oldMouse.Y-0.5f * Clipped.Prop.Height*pixelY,
                                       tempPr.Prop.Z,
                                       Clipped.Prop.Width*pixelX, Clipped.Prop.Height*pixelY,
                                       Clipped.Prop.Angle, pictWidth, pictHeight, pixelX, pixelY);
                    }
                    // The new shape becomes the selection, with its centre as the pivot.
                    centre.X = tempPr.basPoints[0].X;
                    centre.Y = tempPr.basPoints[0].Y;
                    if(Selected!=null)
                    {
                        Selected.selected=false;
                    }

                    Selected=tempPr;
                    Selected.selected=true;

                }
                pictureBox1.Invalidate();
            }
        }

        /// <summary>
        /// The same as the Edit-menu paste, except that the target is always the right-click point
        /// that opened the context menu.
        /// </summary>
        private void pasteContextToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if(Clipped !=null)
            {
                if(Clipped.Prop.Hollow)
                {
                    float tempAngle;
                    tempAngle = ((Prim)GroupTemp[GroupTemp.Count-1]).Prop.Angle;
                    if(Group.Count != 0)
                    {
                        foreach(Prim pr in Group)
                        {
                            pr.Prop.bGroup = false;
                            pr.SetSize((pr.destPoints[0].X)-0.5f * pr.rect0.Width, (pr.destPoints[0].Y)-0.5f * pr.rect0.Height, 
                                pr.rect0.Width, pr.rect0.Height, 
                                pr.Prop.Angle+groupBound.Prop.Angle, 
                                pictWidth, pictHeight, pixelX, pixelY); 
                        }
                        Group.Clear();
                    }
                    Prim tempPr;
                    foreach (Prim pr in GroupTemp)
                    {
                        if (pr.Prop.TypeGeom == "Прямоугольник")
                        {
                            tempPr = new Rect(pictWidth, pictHeight, pixelX, pixelY);
                        }
                        else if (pr.Prop.TypeGeom == "Треугольник")
                        {
                            tempPr = new Trian(pictWidth, pictHeight, pixelX, pixelY);
                        }
                        else
                        {
                            tempPr = new Ellip(pictWidth, pictHeight, pixelX, pixelY);
                        }
                        tempPr.Prop.TypeObject = pr.Prop.TypeObject;
                        tempPr.Prop.Active = pr.Prop.Active;
                        tempPr.Prop.bGroup = pr.Prop.bGroup;
                        tempPr.Prop.Hollow = pr.Prop.Hollow;
                        AddToList(ref tempPr);
                        
                        Group.Add(tempPr);
                        
                        if(pr.Prop.Hollow)
                        {
                            // The new bound is centred where the context menu was opened.
                            tempPr.SetSize(oldMouseRight.X-0.5f * pr.Prop.Width * pixelX, oldMouseRight.Y-0.5f * pr.Prop.Height * pixelY, tempPr.Prop.Z,
                                           pr.Prop.Width*pixelX, pr.Prop.Height*pixelY,
                                           pr.Prop.Angle, 
                                           pictWidth, pictHeight, pixelX, pixelY);
                            centre.X = tempPr.basPoints[0].X;
                            centre.Y = tempPr.basPoints[0].Y;
                            if(ar.Contains(groupBound))
                            {
                                RemoveFromList(ar.IndexOf(groupBound));
                            }
                            groupBound = tempPr;

                        }
                        else//prim
                        {
                            // Members keep their offset from the copied bound's centre, measured
                            // from the right-click point.
                            centre.X = oldMouseRight.X;
                            centre.Y = oldMouseRight.Y;
                            tempPr.SetSize(oldMouseRight.X-0.5f * pr.Prop.Width * pixelX-(((Prim)GroupTemp[GroupTemp.Count-1]).basPoints[0].X-pr.basPoints[0].X),
                                           oldMouseRight.Y-0.5f * pr.Prop.Height * pixelY-(((Prim)GroupTemp[GroupTemp.Count-1]).basPoints[0].Y-pr.basPoints[0].Y),
                                           tempPr.Prop.Z,
                                           pr.Prop.Width*pixelX, pr.Prop.Height*pixelY,
                                           pr.Prop.Angle, tempAngle,
                                           pictWidth, pictHeight, pixelX, pixelY, centre);
                        }
                    }
                    Clipped = groupBound;

                    if(Selected!=null)
                    {
                        Selected.selected=false;
                    }

                    Selected=groupBound;
                    Selected.selected=true;

                    centre.X = Selected.basPoints[0].X;
                    centre.Y = Selected.basPoints[0].Y;
                }
                else
                {
                    Prim tempPr;
                    if (Clipped.Prop.TypeGeom == "Прямоугольник")
                    {
                        tempPr = new Rect(pictWidth, pictHeight, pixelX, pixelY);
                    }
                    else if (Clipped.Prop.TypeGeom == "Треугольник")
                    {
                        tempPr = new Trian(pictWidth, pictHeight, pixelX, pixelY);
                    }
                    else
                    {
                        tempPr = new Ellip(pictWidth, pictHeight, pixelX, pixelY);
                    }
                    tempPr.Prop.TypeObject = Clipped.Prop.TypeObject;
                    tempPr.Prop.Active = Clipped.Prop.Active;
                    AddToList(ref tempPr);

                    // Single shape centred on the right-click point, with the copied size and
                    // angle.
                    tempPr.SetSize(oldMouseRight.X-0.5f * Clipped.Prop.Width*pixelX, oldMouseRight.Y-0.5f * Clipped.Prop.Height*pixelY,
                                   tempPr.Prop.Z,
                                   Clipped.Prop.Width*pixelX, Clipped.Prop.Height*pixelY,
                                   Clipped.Prop.Angle, pictWidth, pictHeight, pixelX, pixelY);

                    centre.X = tempPr.basPoints[0].X;
                    centre.Y = tempPr.basPoints[0].Y;
                    if(Selected!=null)
                    {
                        Selected.selected=false;
                    }

                    Selected=tempPr;
                    Selected.selected=true;

                }
                pictureBox1.Invalidate();
            }
        }

        /// <summary>
        /// Copies, then removes the selection: all group entries for a bound, or one shape
        /// otherwise.
        /// </summary>
        private void cutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Copy runs first, so the shapes still exist when the clipboard is filled.
            copyToolStripMenuItem_Click(sender, e);

            if (Selected!=null)
            {
                // Group holds the bound as well, so the whole group leaves ar.
                if (Selected.Prop.Hollow)
                {
                    foreach (Prim pr in Group)
                    {
                        RemoveFromList(ar.IndexOf(pr));
                    }

                    Group.Clear();
                }
                else
                {
                    // A member cut on its own leaves the group; the bound keeps its old extent.
                    RemoveFromList(ar.IndexOf(Selected));
                    Group.Remove(Selected);
                }
                Selected=null;
            }


            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Sets each context item from the mode, the selection and the clipboard just before the
        /// menu shows.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!modeEdit)
            {
                CopyContextToolStripMenuItem.Enabled=false;
                CutContextToolStripMenuItem.Enabled=false;
                PasteContextToolStripMenuItem.Enabled=false;
                OrderContextToolStripMenuItem.Enabled=false;
                ClAllContextToolStripMenuItem1.Enabled=false;

                EditPathContextToolStripMenuItem.Enabled=true;
                MakePathContextToolStripMenuItem.Enabled=false;

                AddToGroupToolStripContextMenuItem.Enabled = false;
                RemoveFromGroupToolStripContextMenuItem.Enabled = false;
            }
            else
            {
                // With a selection, copy and cut are enabled and group or ungroup follows the
                // bGroup flag. Reordering is off for a bound, since bounds cannot be reordered.
                if(Selected!=null)
                {
                    CopyContextToolStripMenuItem.Enabled=true;
                    CutContextToolStripMenuItem.Enabled=true;
                    if(Clipped!=null)
                    {
                        PasteContextToolStripMenuItem.Enabled=true;
                    }
                    else
                    {
                        PasteContextToolStripMenuItem.Enabled=false;
                    }
                    if (Selected.Prop.Hollow)
                    {
                        OrderContextToolStripMenuItem.Enabled=false;
                    }
                    else
                    {
                        OrderContextToolStripMenuItem.Enabled=true;
                    }
                    ClAllContextToolStripMenuItem1.Enabled=true;

                    if (Selected.Prop.bGroup)
                    {
                        AddToGroupToolStripContextMenuItem.Enabled = false;
                        RemoveFromGroupToolStripContextMenuItem.Enabled = true;
                    }
                    else
                    {
                        AddToGroupToolStripContextMenuItem.Enabled = true;
                        RemoveFromGroupToolStripContextMenuItem.Enabled = false;
                    }
                    EditPathContextToolStripMenuItem.Enabled=false;
                    MakePathContextToolStripMenuItem.Enabled=true;
                }
                else
                {
                    CopyContextToolStripMenuItem.Enabled=false;
                    CutContextToolStripMenuItem.Enabled=false;
                    if(Clipped!=null)
                    {
                        PasteContextToolStripMenuItem.Enabled=true;
                    }
                    else
                    {
                        PasteContextToolStripMenuItem.Enabled=false;
                    }
                    OrderContextToolStripMenuItem.Enabled=false;

                    // When shapes exist and nothing is selected, Clear all and the path items keep
                    // whatever state they last had.
                    if (ar.Count==0)//нету примов
                    {
                        ClAllContextToolStripMenuItem1.Enabled=false;

                        EditPathContextToolStripMenuItem.Enabled=false;
                        MakePathContextToolStripMenuItem.Enabled=false;
                    }
                }
            }
        }

        /// <summary>
        /// The same rules as the context menu, for the Edit menu. LeftButtonDown also calls it with
        /// null arguments, so the shortcut keys follow the selection at once.
        /// </summary>
        private void editToolStripMenuItem_DropDownOpening(object sender, System.EventArgs e)
        {
            
            if (!modeEdit)
            {
                copyToolStripMenuItem.Enabled=false;
                cutToolStripMenuItem.Enabled=false;
                pasteToolStripMenuItem.Enabled=false;
                OrderToolStripMenuItem.Enabled=false;
                ClearAllToolStripMenuItem.Enabled=false;


                EditPathToolStripMenuItem.Enabled=true;
                MakePathToolStripMenuItem.Enabled=false;

                AddToGroupToolStripMenuItem.Enabled = false;
                RemoveFromGroupToolStripMenuItem.Enabled = false;
            }
            else
            {
                if(Selected!=null)
                {
                    copyToolStripMenuItem.Enabled=true;
                    cutToolStripMenuItem.Enabled=true;
                    if(Clipped!=null)
                    {
                        pasteToolStripMenuItem.Enabled=true;
                    }
                    else
                    {
                        pasteToolStripMenuItem.Enabled=false;
                    }
                    if(Selected.Prop.Hollow)
                    {
                        OrderToolStripMenuItem.Enabled=false;
                    }
                    else
                    {
                        OrderToolStripMenuItem.Enabled=true;
                    }
                    ClearAllToolStripMenuItem.Enabled=true;

                    if (Selected.Prop.bGroup)
                    {
                        AddToGroupToolStripMenuItem.Enabled = false;
                        RemoveFromGroupToolStripMenuItem.Enabled = true;
                    }
                    else
                    {
                        AddToGroupToolStripMenuItem.Enabled = true;
                        RemoveFromGroupToolStripMenuItem.Enabled = false;
                    }
                    EditPathToolStripMenuItem.Enabled=false;
                    MakePathToolStripMenuItem.Enabled=true;

                }
                else
                {
                    copyToolStripMenuItem.Enabled=false;
                    cutToolStripMenuItem.Enabled=false;
                    if(Clipped!=null)
                    {
                        pasteToolStripMenuItem.Enabled=true;
                    }
                    else
                    {
                        pasteToolStripMenuItem.Enabled=false;
                    }
                    OrderToolStripMenuItem.Enabled=false;

                    // Without shapes there is nothing to clear or turn into regions. Otherwise
                    // these items keep their last state.
                    if (ar.Count==0)//нету примов
                    {
                        ClearAllToolStripMenuItem.Enabled=false;

                        EditPathToolStripMenuItem.Enabled=false;
                        MakePathToolStripMenuItem.Enabled=false;
                    }
                }
            }
        }

        /// <summary>
        /// True when a text box inside the control has the focus, as the property grid's value
        /// editor has while the user types in it.
        /// </summary>
        private bool TextHasFocus(Control parent)
        {
            foreach(Control c in parent.Controls)
            {
                if((c is TextBoxBase && c.Focused) || TextHasFocus(c))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Handles keys in edit mode only. Shift starts group mode and Alt starts ungroup mode
        /// before anything else, text typed into the property grid is left alone, the arrows move
        /// the selection by one pixel, and Delete removes it.
        /// </summary>
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            if(modeEdit)
            {
                // e.Shift is true with any Shift combination, so Shift with an arrow starts group
                // mode instead of moving. The selection is dropped so that the next click groups
                // rather than edits.
                if(e.Shift)//   SHIFT + LEFT BUTTON   группировка
                {
                    bGroup = true;
                    if(Selected != null)
                    {
                        Selected.selected=false;
                        Selected=null;
                    }
                    return;
                }
                // The ungroup click then acts on the current selection, which Alt keeps.
                if(e.Alt)//разгруппировка
                {
                    bUnGroup = true;
                    return;
                }
                // Arrows and Delete typed into the property grid edit its text.
                if(TextHasFocus(PrimPropertyGrid))
                {
                    return;
                }
                // 37 to 40 are the arrow keys and 46 is Delete.
                switch (e.KeyValue)
                {
                        //перемещение курcорами
                    case 37://Left
                        if (Selected==null) break;
                        // The left edge moves by one pixel, which is 1/pixelX metres. Z and the
                        // angle are kept, and the pivot follows.
                        Selected.SetSize(((Selected.Prop.X-0.5f*Selected.Prop.Width+0.5f*pictWidth/pixelX)*pixelX)-1,
                            ((0.5f*pictHeight/pixelY-Selected.Prop.Y-0.5f*Selected.Prop.Height) *pixelY),
                            Selected.Prop.Z,
                            Selected.Prop.Width*pixelX, Selected.Prop.Height*pixelY,
                            Selected.Prop.Angle, pictWidth, pictHeight, pixelX, pixelY);

                        centre.X = Selected.basPoints[0].X;
                        centre.Y = Selected.basPoints[0].Y;

                        pictureBox1.Invalidate();
                        break;
                    case 38://UP
                        if (Selected==null) break;
                        // Up moves the top edge one pixel toward the top of the screen.
                        Selected.SetSize(((Selected.Prop.X-0.5f*Selected.Prop.Width+0.5f*pictWidth/pixelX)*pixelX),
                            ((0.5f*pictHeight/pixelY-Selected.Prop.Y-0.5f*Selected.Prop.Height) *pixelY)-1,
                            Selected.Prop.Z,
                            Selected.Prop.Width*pixelX, Selected.Prop.Height*pixelY,
                            Selected.Prop.Angle, pictWidth, pictHeight, pixelX, pixelY);

                        centre.X = Selected.basPoints[0].X;
                        centre.Y = Selected.basPoints[0].Y;

                        pictureBox1.Invalidate();
                        break;
                    case 39://Right
                        if (Selected==null) break;
                        Selected.SetSize(((Selected.Prop.X-0.5f*Selected.Prop.Width+0.5f*pictWidth/pixelX)*pixelX)+1,
                            ((0.5f*pictHeight/pixelY-Selected.Prop.Y-0.5f*Selected.Prop.Height) *pixelY),
                            Selected.Prop.Z,
                            Selected.Prop.Width*pixelX, Selected.Prop.Height*pixelY, Selected.Prop.Angle,
                            pictWidth, pictHeight, pixelX, pixelY);

                        centre.X = Selected.basPoints[0].X;
                        centre.Y = Selected.basPoints[0].Y;

                        pictureBox1.Invalidate();
                        break;
                    case 40://Down
                        if (Selected==null) break;
                        Selected.SetSize(((Selected.Prop.X-0.5f*Selected.Prop.Width+0.5f*pictWidth/pixelX)*pixelX),
                            ((0.5f*pictHeight/pixelY-Selected.Prop.Y-0.5f*Selected.Prop.Height) *pixelY)+1,
                            Selected.Prop.Z,
                            Selected.Prop.Width*pixelX, Selected.Prop.Height*pixelY,
                            Selected.Prop.Angle, pictWidth, pictHeight, pixelX, pixelY);

                        centre.X = Selected.basPoints[0].X;
                        centre.Y = Selected.basPoints[0].Y;

                        pictureBox1.Invalidate();
                        break;

                    // Delete removes like cut but leaves the clipboard alone. A bound removes the
                    // whole group, and a member removes only itself from ar and Group.
                    case 46:
                        if(Selected != null)
                        {
                            if(Selected.Prop.Hollow)
                            {
                                foreach(Prim pr in Group)
                                {
                                    RemoveFromList(ar.IndexOf(pr));
                                }
                                Group.Clear();
                            }
                            else
                            {
                                RemoveFromList(ar.IndexOf(Selected));
                                Group.Remove(Selected);
                            }
                            Selected=null;

                            pictureBox1.Invalidate();
                        }
                        break;
                }
                // Every key is marked handled in edit mode, so no key reaches the child controls
                // while editing, except the keys typed into the property grid.
                e.Handled=true;
            }


        }

        /// <summary>
        /// Releasing Shift ends group mode even if no click happened. Ungroup mode has no release
        /// handling and waits for the next click.
        /// </summary>
        private void Form1_KeyUp(object sender, KeyEventArgs e)
        {
            if(modeEdit == true)
            {
                if(e.KeyData == Keys.ShiftKey)
                {
                    bGroup = false;
                }
            }
        }

        /// <summary>
        /// The menu item, F1 and the toolbar button all come here.
        /// </summary>
        private void helpShowToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //Show help
            Help.ShowHelp(this, "D2Editor.chm");
        }

        /// <summary>
        /// For a bound selection, the grid's drop-down buttons are disabled, and for other shapes
        /// they are enabled again. The controls are found by their internal WinForms type names
        /// given as strings.
        /// </summary>
        private void PrimPropertyGrid_SelectedObjectsChanged(object sender, System.EventArgs e)
        {
            if(Selected != null)
            {
                foreach(Control cont in PrimPropertyGrid.Controls)
                {
                    // The value editor sits inside the grid view control, so the search goes down
                    // one level to reach its drop-down buttons.
                    if(cont.GetType().ToString() == "System.Windows.Forms.PropertyGridInternal.PropertyGridView")
                    {
                        foreach(Control ctrl in cont.Controls)
                        {
                            if(ctrl.GetType().ToString() == "System.Windows.Forms.PropertyGridInternal.DropDownButton")
                            {
                                // Disabled for the bound, so its choice lists cannot be opened.
                                if(Selected.Prop.Hollow)
                                {
                                    ctrl.Enabled = false;
                                }
                                else
                                {
                                    ctrl.Enabled = true;
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Adds the current selection to the group and rebuilds the bound around every member, like
        /// a Shift-click but without a hit test. The menu is disabled for shapes already grouped,
        /// bounds included, so a member is not added twice.
        /// </summary>
        private void AddToGroupToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //обработка команды "ГРУППИРОВКА" выставляет свойство bGroup для примитива  обновляет размер меры группировки (giroupBound), убирает выделение на объектах и
            //в добавляет в массив рисуемых объектов (ar)
            Prim tempSelected = null;
            if(Group.Count != 0)
            {
                Group.RemoveAt(Group.IndexOf(groupBound));
                RemoveFromList(ar.IndexOf(groupBound));
            }
            // The selection stands in for the hit test; with none, the old bound is just put back.
            tempSelected = Selected;
            if(tempSelected!=null)
            {
                    
                tempSelected.Prop.bGroup  = true;
                // Unlike the click path, no Contains check is made here; the menu state keeps
                // grouped shapes out.
                Group.Add(tempSelected);
                float minX, maxX, minY, maxY;
                minX = tempSelected.destPoints[1].X;
                maxX = tempSelected.destPoints[1].X;
                minY = tempSelected.destPoints[1].Y;
                maxY = tempSelected.destPoints[1].Y;
                int i;
                foreach (Prim pr in Group)
                {
                    for(i=1; i<9; i++)
                    {
                        if (pr.destPoints[i].X < minX)
                        {
                            minX = pr.destPoints[i].X;
                        }
                        if (pr.destPoints[i].X > maxX)
                        {
                            maxX = pr.destPoints[i].X;
                        }
                        if (pr.destPoints[i].Y < minY)
                        {
                            minY = pr.destPoints[i].Y;
                        }
                        if (pr.destPoints[i].Y > maxY)
                        {
                            maxY = pr.destPoints[i].Y;
                        }
                    }
                }

                // A fresh bound with angle 0, appended last to Group and ar.
                groupBound = new Rect(pictWidth, pictHeight, pixelX, pixelY);
                groupBound.SetSize(minX, minY, maxX-minX, maxY-minY, pictWidth, pictHeight, pixelX, pixelY);
                groupBound.Prop.TypeObject = "Фон";
                groupBound.Prop.Active = "Выключено";
                groupBound.Prop.bGroup=true;
                groupBound.Prop.Hollow=true;

                Group.Add(groupBound);
                AddToList(ref groupBound);

                // The selection is dropped so that the next click or Shift-click starts clean.
                Selected.selected = false;
                Selected = null;
            }
            else
            {
                // Without a selection the old bound is restored, now at the end of ar.
                if(Group.Count != 0)
                {
                    Group.Add(groupBound);
                    AddToList(ref groupBound);
                }
            }
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Ungroups the current selection with the same rules as an Alt-click.
        /// </summary>
        private void RemoveFromGroupToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            UnGroup();
        }
    }
}
