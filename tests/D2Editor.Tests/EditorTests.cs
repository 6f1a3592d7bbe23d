/*
 * Drives the D2Editor window through its own handlers, menu items, keys and mouse positions, then
 * checks the shapes' properties, list order and pixels. xUnit builds a new instance for each test,
 * so every test starts from the same three shapes and closes the window in Dispose. Pixel
 * positions follow the default picture: the point (0; 0) m is at pixel (250; 250), a metre is 10
 * pixels and Y points up. So a shape at (-10; 5) m is centred on pixel (150; 200).
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using D2Editor;
using Xunit;

// Jobs 10-23: the editor window, opened on a road rectangle, a pavement triangle and a
// background ellipse.
public class EditorTests : IDisposable
{
    private readonly D2Editor.D2Editor ed = new D2Editor.D2Editor();
    private readonly Form1 f;
    private readonly Prim rect, trian, ellip;

    /// <summary>
    /// The Z arguments 0, 1 and 2 equal the list positions, which AssertZIsTheIndex expects after
    /// every later change.
    /// </summary>
    public EditorTests()
    {
        ed.AddToList("Прямоугольник", 0, -10, 5, 4, 2, 0, "Проезжая часть", "Включено");   // x 130..170, y 190..210
        ed.AddToList("Треугольник", 1, 10, 5, 4, 4, 0, "Тротуар", "Включено");              // x 330..370, y 180..220
        ed.AddToList("Эллипс", 2, 0, -10, 6, 4, 0, "Фон", "Включено");                     // x 220..280, y 330..370
        rect = (Prim)ed.Prims[0];
        trian = (Prim)ed.Prims[1];
        ellip = (Prim)ed.Prims[2];
        // f is the same window object that ShowEditorWindow and CloseEditorWindow work on, so
        // tests can reach its controls directly.
        f = ed.mainWin.EditorWindow;
    }

    private void Open()
    {
        f.Show();
    }

    public void Dispose()
    {
        ed.CloseEditorWindow();
    }

    /// <summary>
    /// Checks that each Prop.Z equals its index in Prims, for example after an item is dropped,
    /// deleted or reordered.
    /// </summary>
    private void AssertZIsTheIndex()
    {
        for (int i = 0; i < ed.GetCount(); i++)
            Assert.Equal(i, ((Prim)ed.Prims[i]).Prop.Z);
    }

    private void Group(params Prim[] shapes)
    {
        foreach (Prim pr in shapes)
        {
            Ui.Key(f, Keys.ShiftKey | Keys.Shift);
            // The click lands 5 pixels left of and below destPoints[0], the shape's centre point.
            // For the rectangle that is (145; 205), inside x 130..170 and y 190..210.
            Ui.Click(f, pr.destPoints[0].X - 5, pr.destPoints[0].Y + 5);
        }
    }

    [Fact]
    public void DropFromThePaletteAddsTheShapeAtTheDropPoint()
    {
        Open();
        // DragEventArgs carries screen coordinates, so picture point (100; 120) is converted
        // first; the handler is expected to map it back.
        Point screen = f.pictureBox1.PointToScreen(new Point(100, 120));
        foreach (string tag in new[] { "Rect", "Trian", "Ellip" })
        {
            DragEventArgs e = new DragEventArgs(new DataObject(DataFormats.Text, tag), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.None);
            Ui.Call(f, "pictureBox1_DragEnter", f.pictureBox1, e);
            Assert.Equal(DragDropEffects.Copy, e.Effect);
            Ui.Call(f, "pictureBox1_DragDrop", f.pictureBox1, e);
        }

        // Dropped shapes are appended after the three existing ones, at indices 3, 4 and 5 in drop
        // order.
        Assert.IsType<Rect>(ed.Prims[3]);
        Assert.IsType<Trian>(ed.Prims[4]);
        Prim ellip = Assert.IsType<Ellip>(ed.Prims[5]);
        Assert.Equal(new PointF(100, 120), ellip.rect0.Location);
        Assert.Equal(new[] { "Проезжая часть", "Включено" }, new[] { ellip.Prop.TypeObject, ellip.Prop.Active });
    }

    [Fact]
    public void ClickSelectsWithHandlesAndDragMovesTheBody()
    {
        Open();
        Ui.Click(f, 145, 197);

        Assert.Same(rect, Ui.Selected(f));
        // Pixel (131; 191) is one pixel inside the rectangle's corner (130; 190), where a
        // selection handle is drawn in red.
        Assert.Equal(Color.Red.ToArgb(), Ui.Paint(f).GetPixel(131, 191).ToArgb());
        Ui.Drag(f, new PointF(145, 197), 165, 207);
        // The drag moves 20 pixels right and 10 down, which is +2 m in X and −1 m in Y, so (-10;
        // 5) becomes (-8; 4).
        Assert.Equal(new double[] { -8, 4 }, new double[] { rect.Prop.X, rect.Prop.Y }, new Near());
    }

    [Fact]
    public void HandlesResizeAndCornersKeepTheProportion()
    {
        ed.AddToList("Прямоугольник", 3, 10, -10, 4, 2, 90, "Проезжая часть", "Включено");
        Prim turned = (Prim)ed.Prims[3];
        Open();

        Ui.Drag(f, rect.destPoints[7], 190, 210);
        // Moving the corner 20 pixels right adds 2 m to the width, 4 → 6. The height keeps the 2:1
        // ratio, so it goes 2 → 3.
        Assert.Equal(new double[] { 6, 3 }, new double[] { rect.Prop.Width, rect.Prop.Height }, new Near());

        // the right edge of a quarter-turned shape stands on top; its far edge stays
        Ui.Drag(f, turned.destPoints[2], 350, 310);
        // The shape is centred on pixel (350; 350) and, turned by 90°, spans y 330..370. Dragging
        // that edge from 330 to 310 adds 20 pixels, so the width goes 4 → 6 m.
        Assert.Equal(new double[] { 6, 2, 90 }, new double[] { turned.Prop.Width, turned.Prop.Height, turned.Prop.Angle }, new Near());
        Assert.Equal(new double[] { 350, 370 }, new double[] { turned.destPoints[4].X, turned.destPoints[4].Y }, new Near());
    }

    [Fact]
    public void RoundHandleTurnsTheShapeAboutItsCentre()
    {
        Open();
        Ui.Drag(f, rect.destPoints[9], 200, 150);

        // The handle is dragged to 50 pixels right of and 50 above the centre (150; 200), which is
        // 45° counterclockwise. The centre itself does not move.
        Assert.Equal(new double[] { 45, -10, 5 }, new double[] { rect.Prop.Angle, rect.Prop.X, rect.Prop.Y }, new Near());
        // destPoints[2] is 20 pixels, half the width, from the centre; turned by 45° its X becomes
        // 150 + 20 × cos 45° ≈ 164.14.
        Assert.Equal(150 + 20 * Math.Sqrt(0.5), rect.destPoints[2].X, 3);
    }

    [Fact]
    public void PropertyGridEditsReachTheShape()
    {
        Open();
        Ui.Click(f, 145, 197);

        Ui.Grid(f, "Ширина, м", 8f);
        Ui.Grid(f, "X, м", 0f);
        // A width of 8 m is 80 pixels. With X = 0 the centre is at pixel 250, so the left edge is
        // at 250 − 40 = 210.
        Assert.Equal(new double[] { 210, 80 }, new double[] { rect.rect0.X, rect.rect0.Width }, new Near());
        Ui.Grid(f, "Поворот, град.", 90f);
        // Turned by 90°, the point that lay 40 pixels right of the centre (250; 200) now lies 40
        // pixels above it, at (250; 160).
        Assert.Equal(new double[] { 250, 160 }, new double[] { rect.destPoints[2].X, rect.destPoints[2].Y }, new Near());
        Ui.Grid(f, "Порядок", 2);
        Assert.Same(rect, ed.Prims[2]);
        AssertZIsTheIndex();
    }

    [Fact]
    public void ArrowsMoveByAPixelAndDeleteRemoves()
    {
        Open();
        Ui.Click(f, 145, 197);

        Ui.Key(f, Keys.Right);
        Ui.Key(f, Keys.Down);
        Ui.Key(f, Keys.Down);
        // One step right and two steps down move the corner from (130; 190) to (131; 192).
        Assert.Equal(new PointF(131, 192), rect.rect0.Location);
        // a key typed into the property grid's text stays there; a click on the picture takes the keys back
        Control edit = Ui.Get<PropertyGrid>(f, "PrimPropertyGrid");
        while (!(edit is TextBoxBase)) edit = edit.Controls[0];
        edit.Focus();
        Ui.Key(f, Keys.Delete);
        Assert.True(ed.Prims.Contains(rect));
        // (146; 199) lies inside the moved rectangle, so this click selects it again before
        // Delete.
        Ui.Click(f, 146, 199);
        Ui.Key(f, Keys.Delete);
        Assert.False(ed.Prims.Contains(rect));
        Assert.Null(Ui.Selected(f));

        // a member deleted alone leaves the group, which is then deleted whole
        Group(trian, ellip);
        Ui.Click(f, 350, 200);
        Ui.Key(f, Keys.Delete);
        Ui.Click(f, 240, 200);
        Ui.Key(f, Keys.Delete);
        // After this second Delete, the ellipse and the group's bound are both gone along with the
        // triangle, so the list is empty.
        Assert.Equal(0, ed.GetCount());
    }

    [Fact]
    public void CopyCutAndPastePlaceTheCopyAtTheLastClickOrTheContextPoint()
    {
        Open();
        Ui.Click(f, 145, 197);
        Ui.Menu(f, "copyToolStripMenuItem");
        Ui.Click(f, 300, 100);
        Ui.Menu(f, "pasteToolStripMenuItem");
        Prim copy = (Prim)ed.Prims[3];
        // The copy is centred on the last click (300; 100): X = (300 − 250) / 10 = 5 and Y = (250
        // − 100) / 10 = 15. Width and height are copied from the rectangle.
        Assert.Equal(new double[] { 5, 15, 4, 2 }, new double[] { copy.Prop.X, copy.Prop.Y, copy.Prop.Width, copy.Prop.Height }, new Near());

        Ui.Get<ToolStripItem>(f, "cutToolStripButton").PerformClick();
        // Cutting removes the pasted copy, which is still selected, so the count goes from 4 back
        // to 3.
        Assert.Equal(3, ed.GetCount());
        Ui.Context(f, 350, 400, "PasteContextToolStripMenuItem");
        copy = (Prim)ed.Prims[3];
        // The copy goes to the point where the context menu opened, (350; 400): X = 10 and Y =
        // (250 − 400) / 10 = −15.
        Assert.Equal(new double[] { 10, -15 }, new double[] { copy.Prop.X, copy.Prop.Y }, new Near());
        Assert.IsType<Rect>(copy);
    }

    [Fact]
    public void StepForwardAndBackChangeTheOrder()
    {
        Open();
        Ui.Click(f, 145, 197);

        Ui.Menu(f, "StepForwardToolStripMenuItem");
        // StepForward swaps the rectangle with its neighbour, and StepBack swaps it back.
        Assert.Same(rect, ed.Prims[1]);
        AssertZIsTheIndex();
        Ui.Menu(f, "StepBackToolStripMenuItem");
        Assert.Same(rect, ed.Prims[0]);
        AssertZIsTheIndex();
    }

    [Fact]
    public void DeleteAllEmptiesTheCallersList()
    {
        Open();
        Ui.Click(f, 145, 197);
        Ui.Menu(f, "ClearAllToolStripMenuItem");

        Assert.Equal(0, ed.GetCount());
        Assert.Null(Ui.Selected(f));
    }

    [Fact]
    public void AGroupIsCopiedPastedCutDeletedAndReleasedWhole()
    {
        Open();
        // Alt+click with a shape outside any group selected only clears the selection
        Ui.Click(f, 145, 197);
        Ui.Key(f, Keys.Menu | Keys.Alt);
        Ui.Click(f, 0, 0);
        Assert.Null(Ui.Selected(f));

        Group(rect);
        Ui.Click(f, 345, 215);
        Ui.Menu(f, "AddToGroupToolStripMenuItem");
        // The group's bound is appended to the list after the members and is hollow, so its
        // interior can be clicked through.
        Prim bound = (Prim)ed.Prims[3];
        Assert.True(bound.Prop.Hollow);
        Assert.Equal(new object[] { rect, trian, bound }, Ui.Get<System.Collections.ArrayList>(f, "Group").ToArray());

        // (240; 195) is inside the bound's span but on no member, so the click selects the bound
        // itself.
        Ui.Click(f, 240, 195);
        Assert.Same(bound, Ui.Selected(f));
        Ui.Menu(f, "copyToolStripMenuItem");
        Ui.Menu(f, "pasteToolStripMenuItem");
        // Pasting releases the current group and drops its bound (4 → 3), then adds two members
        // and a new bound (3 → 6).
        Assert.Equal(6, ed.GetCount());
        Assert.False(rect.Prop.bGroup);
        Assert.False(ed.Prims.Contains(bound));
        Ui.Menu(f, "cutToolStripMenuItem");
        Assert.Equal(3, ed.GetCount());
        Ui.Menu(f, "pasteToolStripMenuItem");
        Ui.Key(f, Keys.Delete);
        // The cut takes the pasted group out (6 → 3); pasting it again and pressing Delete removes
        // all three of its items.
        Assert.Equal(3, ed.GetCount());

        Ui.Menu(f, "pasteToolStripMenuItem");
        Ui.Key(f, Keys.Menu | Keys.Alt);
        Ui.Click(f, 0, 0);
        Assert.Empty(Ui.Get<System.Collections.ArrayList>(f, "Group"));
        // Releasing the pasted group removes only its bound, so 6 items become 5 and the Group
        // list is left empty.
        Assert.Equal(5, ed.GetCount());
    }

    [Fact]
    public void ShowObjectLocksEditingUntilEditObject()
    {
        Open();
        Ui.Menu(f, "MakePathToolStripMenuItem");
        Ui.Click(f, 145, 197);

        Assert.Null(Ui.Selected(f));
        Assert.False(Ui.Get<Control>(f, "PrimPropertyGrid").Enabled);
        Bitmap shot = Ui.Paint(f);
        // In this mode the road rectangle is filled black, and pixel (335; 215) near the
        // triangle's right angle is filled teal.
        Assert.Equal(Color.Black.ToArgb(), shot.GetPixel(145, 197).ToArgb());
        Assert.Equal(Color.Teal.ToArgb(), shot.GetPixel(335, 215).ToArgb());
        Ui.Menu(f, "EditPathToolStripMenuItem");
        Ui.Click(f, 145, 197);
        Assert.Same(rect, Ui.Selected(f));
    }

    [Fact]
    public void ItemsAreEnabledToFitSelectionClipboardAndMode()
    {
        Open();
        Func<string, bool> on = name => Ui.Get<ToolStripItem>(f, name).Enabled;
        // With nothing selected and nothing copied, both copy and paste items start disabled.
        Assert.False(on("copyToolStripButton") || on("copyToolStripMenuItem") || on("pasteToolStripMenuItem"));

        Ui.Click(f, 145, 197);
        Assert.True(on("copyToolStripButton") && on("OrderToolStripMenuItem") && on("AddToGroupToolStripMenuItem"));
        Assert.False(on("pasteToolStripButton") || on("RemoveFromGroupToolStripMenuItem"));
        Ui.Menu(f, "copyToolStripMenuItem");
        Assert.True(on("pasteToolStripMenuItem"));

        Ui.Menu(f, "MakePathToolStripMenuItem");
        // The handler is called directly so that it updates the context items without the menu
        // being opened.
        Ui.Call(f, "contextMenuStrip1_Opening", null, new CancelEventArgs());
        Assert.False(on("CopyContextToolStripMenuItem") || on("PasteContextToolStripMenuItem") || on("ClAllContextToolStripMenuItem1"));
        Assert.True(on("EditPathContextToolStripMenuItem"));
    }

    [Fact]
    public void HelpOpensTheChmBesideTheProgram()
    {
        string dir = Path.Combine(Path.GetTempPath(), "d2editor-help");
        Directory.CreateDirectory(dir);
        string viewer = Path.Combine(dir, "viewer"), seen = Path.Combine(dir, "seen");
        File.Delete(seen);
        // The viewer is a shell script that writes its arguments to the seen file, so the test can
        // read what the help item passed.
        File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > " + seen + "\n");
        System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
        Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
        Open();

        Ui.Get<ToolStripItem>(f, "helpShowToolStripMenuItem").PerformClick();
        // The test waits up to 50 × 100 ms = 5 s for the viewer to run, since it is started
        // separately.
        for (int i = 0; i < 50 && !File.Exists(seen); i++)
            System.Threading.Thread.Sleep(100);

        Assert.Equal("D2Editor.chm", File.ReadAllText(seen).Trim());
        byte[] chm = File.ReadAllBytes(Path.Combine(Environment.CurrentDirectory, "D2Editor.chm"));
        // The test also checks that the help file beside the program starts with the four bytes
        // that begin a compiled help file.
        Assert.Equal("ITSF", System.Text.Encoding.ASCII.GetString(chm, 0, 4));
    }

    [Fact]
    public void ClosingAfterAChangeAsksAndGivesTheAnswer()
    {
        Action<Form1> change = w => { Ui.Click(w, 145, 197); Ui.Get<ToolStripItem>(w, "exitToolStripMenuItem").PerformClick(); };

        // The click selects a shape and counts as a change, so exit asks a question. Answering Yes
        // gives 1 and sets Changed; answering No gives 0 and leaves it false.
        Assert.Equal(1, Ui.Modal(ed, change, "Yes"));
        Assert.True(ed.Changed);
        Assert.Equal(0, Ui.Modal(ed, change, "No"));
        Assert.False(ed.Changed);
    }

    [Fact]
    public void EdgeHandlesSnapToATenthOfAMetreAndNeverGoUnderOneAndAHalf()
    {
        D2Editor.D2Editor big = new D2Editor.D2Editor();
        // At 20 pixels per metre, the 4 by 2 m rectangle is 80 by 40 pixels.
        big.SetPictureSize(500, 500, 20, 20);
        big.AddToList("Прямоугольник", 0, 0, 0, 4, 2, 0, "Проезжая часть", "Включено");   // x 210..290, y 230..270
        Prim pr = (Prim)big.Prims[0];
        Form1 w = big.mainWin.EditorWindow;
        w.Show();
        try
        {
            Ui.Drag(w, pr.destPoints[2], 315, 250);
            // The drag takes the right edge from 290 to 315, adding 25 pixels = 1.25 m. The width
            // of 5.25 m ends as 5.2.
            Assert.Equal(5.2, pr.Prop.Width, 3);
            Ui.Drag(w, pr.destPoints[4], 300, 250);
            Assert.Equal(5.2, pr.Prop.Width, 3);
            Ui.Drag(w, pr.destPoints[3], pr.destPoints[3].X, 200);
            // Dragging the edge far up would shrink the height below the limit, so it stops at 1.5
            // m.
            Assert.Equal(1.5, pr.Prop.Height, 3);
            Ui.Drag(w, pr.destPoints[7], pr.destPoints[7].X + 7, 0);
            // The corner moves 7 pixels, 0.35 m, so the width goes 5.2 + 0.35 = 5.55 → 5.5. The
            // height grows by 0.3 × 1.5 / 5.2 ≈ 0.087 to keep the ratio.
            Assert.Equal(new double[] { 5.5, 1.5 + 0.3 * 1.5 / 5.2 }, new double[] { pr.Prop.Width, pr.Prop.Height }, new Near());
        }
        finally
        {
            big.CloseEditorWindow();
        }
    }

    [Fact]
    public void ZStaysTheListIndexAfterDropDeleteStepAndOrderEdit()
    {
        Open();
        Point screen = f.pictureBox1.PointToScreen(new Point(50, 50));
        // The dropped rectangle is appended at index 3 with Z 3.
        Ui.Call(f, "pictureBox1_DragDrop", f.pictureBox1, new DragEventArgs(new DataObject(DataFormats.Text, "Rect"), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy));
        AssertZIsTheIndex();
        Ui.Click(f, 145, 197);
        Ui.Key(f, Keys.Delete);
        AssertZIsTheIndex();
        Ui.Click(f, 345, 215);
        Ui.Menu(f, "StepBackToolStripMenuItem");
        AssertZIsTheIndex();
        // Order 2 moves the selected triangle to index 2, and the Z of every shape is renumbered
        // to match.
        Ui.Grid(f, "Порядок", 2);
        Assert.Same(trian, ed.Prims[2]);
        AssertZIsTheIndex();
    }

    [Fact]
    public void GroupMembersMoveAndTurnWithTheBoundAndKeepTheirPlaceWhenReleased()
    {
        PointF centre = PointF.Empty;
        Ui.Modal(ed, w =>
        {
            // The bound becomes item 3 after the three starting shapes.
            Group(rect, ellip, rect);
            Prim bound = (Prim)ed.Prims[3];
            Ui.Drag(w, new PointF(240, 250), 260, 260);
            // The drag adds 20 pixels in X and 10 in Y, which is +2 m and −1 m, so both members
            // move by the same step.
            Assert.Equal(new double[] { -8, 4, 2, -11 }, new double[] { rect.Prop.X, rect.Prop.Y, ellip.Prop.X, ellip.Prop.Y }, new Near());

            // an eighth of a turn about the bound's centre (-2.5; -4)
            Ui.Drag(w, bound.destPoints[9], bound.destPoints[0].X + 50, bound.destPoints[0].Y - 50);
            // The rectangle's centre (-8; 4) is (-5.5; 8) from the bound's centre. Turned 45°
            // counterclockwise it becomes ((-5.5 − 8) × 0.7071; (-5.5 + 8) × 0.7071) = (-9.546;
            // 1.768). Adding the centre back gives (-12.046; -2.232).
            Assert.Equal(new double[] { -12.046, -2.232 }, new double[] { rect.Prop.X, rect.Prop.Y }, new Near(0.01));
            centre = rect.destPoints[0];
            Ui.Key(w, Keys.Menu | Keys.Alt);
            Ui.Click(w, 0, 0);
            // Releasing the group keeps the turned position and the 45° angle.
            Assert.Equal(new double[] { centre.X, centre.Y, 45 }, new double[] { rect.destPoints[0].X, rect.destPoints[0].Y, rect.Prop.Angle }, new Near(0.01));

            Group(rect, ellip);
            bound = (Prim)ed.Prims[3];
            Ui.Drag(w, bound.destPoints[9], bound.destPoints[0].X + 50, bound.destPoints[0].Y - 50);
            centre = rect.destPoints[0];
            w.Close();
        });

        // A second 45° turn makes 90°. Closing with the group still formed keeps that position and
        // removes the bound, so three shapes remain.
        Assert.Equal(new double[] { centre.X, centre.Y, 90 }, new double[] { rect.destPoints[0].X, rect.destPoints[0].Y, rect.Prop.Angle }, new Near(0.1));
        Assert.Equal(3, ed.GetCount());
    }

    [Fact]
    public void PastingAGroupLeavesTheCurrentGroupTurned()
    {
        Open();
        Group(rect, ellip);
        Prim bound = (Prim)ed.Prims[3];
        Ui.Click(f, 240, 250);
        Ui.Menu(f, "copyToolStripMenuItem");
        Ui.Drag(f, bound.destPoints[9], bound.destPoints[0].X + 50, bound.destPoints[0].Y - 50);

        Ui.Menu(f, "pasteToolStripMenuItem");

        // The copy was taken before the turn, yet pasting it does not undo the turn: the original
        // members stay at 45°.
        Assert.Equal(new double[] { 45, 45 }, new double[] { rect.Prop.Angle, ellip.Prop.Angle }, new Near(0.01));
    }
}
