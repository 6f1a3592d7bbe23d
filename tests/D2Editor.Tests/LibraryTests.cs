/*
 * Drives the editor library through the calls a host program makes: shapes go in by geometry, type
 * and state names and come back as codes, counts, enumerations, corner data and road or pavement
 * masks. xUnit builds a fresh instance, and so a fresh editor, for each test, and Dispose closes
 * that editor's window afterwards. Masks are column-major, with index column times height plus
 * row. On a 500 by 500 picture at 10 px per metre, metre (x; y) lands at pixel (250+10x; 250-10y).
 */
using System;
using System.Collections;
using D2Editor;
using Xunit;

// Jobs 1-9: the calls of the calling program.
public class LibraryTests : IDisposable
{
    private readonly D2Editor.D2Editor ed = new D2Editor.D2Editor();

    public void Dispose()
    {
        ed.CloseEditorWindow();
    }

    /// <summary>
    /// Passing the current count as the second argument gives each shape a Z equal to its list
    /// position.
    /// </summary>
    private void Add(string geom, float x, float y, float w, float h, float angle = 0, string type = "Проезжая часть", string active = "Включено")
    {
        ed.AddToList(geom, ed.GetCount(), x, y, w, h, angle, type, active);
    }

    /// <summary>
    /// Counts set cells in columns fromX to toX-1, which occupy indices fromX*height up to
    /// toX*height; with 0 and 250 that is the left half of a 500-high picture.
    /// </summary>
    private static int Cells(bool[] mask, int fromX, int toX, int height = 500)
    {
        int n = 0;
        for (int i = fromX * height; i < toX * height; i++)
            if (mask[i]) n++;
        return n;
    }

    [Fact]
    public void AddToListMakesTheShapeItsTypeNames()
    {
        Add("Прямоугольник", -10, 0, 4, 4);
        Add("Треугольник", 10, 0, 4, 4);
        Add("Круг", 0, 15, 4, 4, 0, "Тротуар");

        Assert.IsType<Rect>(ed.Prims[0]);
        Assert.IsType<Trian>(ed.Prims[1]);
        Assert.IsType<Ellip>(ed.Prims[2]);
        for (int i = 0; i < 3; i++)
        {
            int z = 0, geom = -1, kind = 0, active = 0;
            float x = 0, y = 0, w = 0, h = 0, a = 0;
            ed.GetPrim(i, ref z, ref x, ref y, ref w, ref h, ref a, ref geom, ref kind, ref active);
            Assert.Equal(i, geom);
        }
        // The 4 m square at x = -10 spans 40 by 40 px, which is 1600 cells, or up to 41 by 41 =
        // 1681 with edges. The triangle fills about half of that, and the circle is pavement, so
        // it stays out of the road mask.
        bool[] road = ed.GetMask(true, 500, 500, 10, 10);
        int rect = Cells(road, 0, 250), trian = Cells(road, 250, 500);
        Assert.InRange(rect, 1600, 1681);
        Assert.InRange(trian, 0.45 * rect, 0.55 * rect);
    }

    [Fact]
    public void GetCountAndForeachGiveTheShapesInListOrder()
    {
        ed.AddToList("Прямоугольник", 7, 0, 0, 2, 2, 0, "Фон", "Включено");
        ed.AddToList("Эллипс", 3, 5, 5, 2, 2, 0, "Фон", "Включено");
        ed.AddToList("Треугольник", 5, -5, 5, 2, 2, 0, "Фон", "Включено");

        Assert.Equal(3, ed.GetCount());
        ArrayList z = new ArrayList();
        foreach (Prim pr in ed)
            z.Add(pr.Prop.Z);
        Assert.Equal(new object[] { 7, 3, 5 }, z.ToArray());
    }

    [Fact]
    public void GetActiveCountCountsOnlyActiveShapesOfEachGeometry()
    {
        Add("Прямоугольник", 0, 0, 2, 2);
        Add("Прямоугольник", 5, 0, 2, 2, 0, "Тротуар", "Выключено");
        Add("Треугольник", 0, 5, 2, 2, 0, "Фон");
        Add("Эллипс", 5, 5, 2, 2);
        Add("Эллипс", -5, 5, 2, 2, 0, "Тротуар");

        // Starting at 9 shows the counts are overwritten, not added to; only the switched-off
        // rectangle is skipped, whatever the type, giving 1, 1, 2.
        int rects = 9, trians = 9, ellips = 9;
        ed.GetActiveCount(ref rects, ref trians, ref ellips);
        Assert.Equal(new[] { 1, 1, 2 }, new[] { rects, trians, ellips });
    }

    [Fact]
    public void GetPrimGivesNumbersAndCodes()
    {
        ed.AddToList("Треугольник", 3, 1.5f, -2f, 6, 4, 30, "Тротуар", "Выключено");
        Add("Эллипс", 0, 0, 4, 4, 0, "Фон");

        int z = 0, geom = -1, kind = -1, active = -1;
        float x = 0, y = 0, w = 0, h = 0, a = 0;
        ed.GetPrim(0, ref z, ref x, ref y, ref w, ref h, ref a, ref geom, ref kind, ref active);
        Assert.Equal(new[] { 3, 1, 2, 0 }, new[] { z, geom, kind, active });
        Assert.Equal(new double[] { 1.5, -2, 6, 4, 30 }, new double[] { x, y, w, h, a }, new Near());
        ed.GetPrim(1, ref z, ref x, ref y, ref w, ref h, ref a, ref geom, ref kind, ref active);
        Assert.Equal(new[] { 2, 0, 1 }, new[] { geom, kind, active });
    }

    [Fact]
    public void SetPictureSizeKeepsShapesInMetresWhenOnlyTheScaleChanges()
    {
        Add("Прямоугольник", 3, 4, 10, 10);
        Prim pr = (Prim)ed.Prims[0];

        // At 5 px per metre the 10 m square at (3; 4) centres on pixel (265; 230) and is 50 px
        // wide, so its top-left is (240; 205), while its metre values stay unchanged.
        ed.SetPictureSize(500, 500, 5, 5);

        Assert.True(ed.ComparePictureSize(500, 500, 5, 5));
        Assert.False(ed.ComparePictureSize(500, 500, 10, 10));
        Assert.Equal(5f, ed.mainWin.EditorWindow.pixelX);
        Assert.Equal(new double[] { 240, 205, 50, 50 }, new double[] { pr.rect0.X, pr.rect0.Y, pr.rect0.Width, pr.rect0.Height }, new Near());
        Assert.Equal(new double[] { 3, 4, 10 }, new double[] { pr.Prop.X, pr.Prop.Y, pr.Prop.Width }, new Near());
    }

    [Fact]
    public void ShowEditorWindowShowsTheOwnListAndReturnsZeroWithoutAChange()
    {
        Add("Прямоугольник", 0, 0, 4, 4);
        bool shown = false;

        // Closing the window with no edits must return 0 and leave Changed false.
        int result = Ui.Modal(ed, f => { shown = f.Visible && f.ar == ed.Prims && f.ar.Count == 1; f.Close(); });

        Assert.True(shown);
        Assert.Equal(0, result);
        Assert.False(ed.Changed);
    }

    [Fact]
    public void GetMaskSetsRoadAndPavementCellsColumnByColumn()
    {
        ed.SetPictureSize(400, 200, 10, 10);
        Add("Прямоугольник", -15, 5, 2, 2);
        Add("Прямоугольник", 15, -5, 2, 2, 0, "Тротуар");

        // Here the centre is pixel (200; 100), so (-15; 5) is column 50, row 50 and (15; -5) is
        // column 350, row 150.
        bool[] road = ed.GetMask(true, 400, 200, 10, 10);
        bool[] pavement = ed.GetMask(false, 400, 200, 10, 10);

        Assert.Equal(400 * 200, road.Length);
        Assert.True(road[50 * 200 + 50]);
        Assert.False(road[350 * 200 + 150]);
        Assert.True(pavement[350 * 200 + 150]);
        Assert.False(pavement[50 * 200 + 50]);
    }

    [Fact]
    public void GetMaskCutsTheRoadWithALaterBackgroundAndLeavesOutInactiveShapes()
    {
        Add("Прямоугольник", -10, 0, 6, 6);
        Add("Эллипс", -10, 0, 2, 2, 0, "Фон");
        Add("Прямоугольник", 10, 0, 2, 2, 0, "Фон");
        Add("Прямоугольник", 10, 0, 6, 6);
        Add("Прямоугольник", 0, 10, 4, 4, 0, "Проезжая часть", "Выключено");

        // Column 150, row 250 is the first road's centre, cleared by the later background ellipse,
        // while column 125 is road outside the 1 m ellipse. The earlier background at (10; 0) does
        // not cut the road added after it, and the switched-off road at column 250, row 150 is
        // left out.
        bool[] road = ed.GetMask(true, 500, 500, 10, 10);

        Assert.False(road[150 * 500 + 250]);
        Assert.True(road[125 * 500 + 250]);
        Assert.True(road[350 * 500 + 250]);
        Assert.False(road[250 * 500 + 150]);
    }

    [Fact]
    public void GetMaskIsNullForAnEmptyScene()
    {
        Assert.Null(ed.GetMask(true, 500, 500, 10, 10));
        Assert.Null(ed.GetMask(false, 500, 500, 10, 10));
    }

    [Fact]
    public void CloseEditorWindowDisposesTheWindow()
    {
        ed.CloseEditorWindow();
        Assert.True(ed.mainWin.EditorWindow.IsDisposed);
    }

    [Fact]
    public void GetCalcDataGivesTheTurnedCornersInMetres()
    {
        ed.SetPictureSize(500, 500, 10, 10);
        // Turned this way, the 4 by 2 m box stands 2 wide and 4 high, spanning x 0 to 2 and y -1
        // to 3.
        Add("Прямоугольник", 1, 1, 4, 2, 90);

        float x1 = 0, y1 = 0, z1 = 0, x2 = 0, y2 = 0, z2 = 0, x3 = 0, y3 = 0, z3 = 0;
        ((Prim)ed.Prims[0]).GetCalcData(ref x1, ref y1, ref z1, ref x2, ref y2, ref z2, ref x3, ref y3, ref z3);

        // a quarter turn anticlockwise about the centre (1; 1)
        Assert.Equal(new double[] { 0, -1, 2, -1, 2, 3 }, new double[] { x1, y1, x2, y2, x3, y3 }, new Near());
    }
}

// equal within a tolerance, a thousandth unless given
class Near : System.Collections.Generic.IEqualityComparer<double>
{
    private readonly double tolerance;
    public Near(double tolerance = 1e-3) { this.tolerance = tolerance; }
    public bool Equals(double a, double b) { return Math.Abs(a - b) < tolerance; }
    /// <summary>
    /// All values hash alike, so a hash-based comparison falls back to Equals, which passes only
    /// when the difference is strictly under the tolerance.
    /// </summary>
    public int GetHashCode(double a) { return 0; }
}
