// Plays the calling program: fills a D2Editor, opens the editor and reads the result back.
using System;

class Program
{
    /// <summary>
    /// Windows Forms needs a single-threaded apartment for the editor window, its clipboard and
    /// drag-and-drop.
    /// </summary>
    [STAThread]
    static void Main()
    {
        D2Editor.D2Editor editor = new D2Editor.D2Editor();
        editor.SetPictureSize(500, 500, 10, 10);
        editor.AddToList("Прямоугольник", 0, -10, 5, 12, 6, 0, "Проезжая часть", "Включено");
        editor.AddToList("Треугольник", 1, 8, 8, 8, 10, 0, "Тротуар", "Включено");
        editor.AddToList("Эллипс", 2, 0, -12, 14, 8, 0, "Фон", "Включено");

        int rects = 0, trians = 0, ellips = 0;
        // The three counts come back through the refs, and only shapes switched on are counted.
        editor.GetActiveCount(ref rects, ref trians, ref ellips);
        Console.WriteLine("GetCount: " + editor.GetCount());
        Console.WriteLine("GetActiveCount: " + rects + " " + trians + " " + ellips);

        // Gives 1 when a change is kept on closing and 0 otherwise, and Changed agrees with it.
        int result = editor.ShowEditorWindow();
        Console.WriteLine("ShowEditorWindow: " + result + ", Changed: " + editor.Changed);

        for (int i = 0; i < editor.GetCount(); i++)
        {
            int z = 0, geom = 0, roadPavFon = 0, active = 0;
            float x = 0, y = 0, width = 0, height = 0, ang = 0;
            editor.GetPrim(i, ref z, ref x, ref y, ref width, ref height, ref ang, ref geom, ref roadPavFon, ref active);
            Console.WriteLine("GetPrim " + i + ": z=" + z + " x=" + x + " y=" + y + " width=" + width + " height=" + height
                + " angle=" + ang + " geom=" + geom + " roadPavFon=" + roadPavFon + " active=" + active);

            // Prims holds plain objects, so each item is cast to Prim to reach GetCalcData.
            float x1 = 0, y1 = 0, z1 = 0, x2 = 0, y2 = 0, z2 = 0, x3 = 0, y3 = 0, z3 = 0;
            ((D2Editor.Prim)editor.Prims[i]).GetCalcData(ref x1, ref y1, ref z1, ref x2, ref y2, ref z2, ref x3, ref y3, ref z3);
            Console.WriteLine("GetCalcData " + i + ": (" + x1 + "; " + y1 + "; " + z1 + ") (" + x2 + "; " + y2 + "; " + z2 + ") ("
                + x3 + "; " + y3 + "; " + z3 + ")");
        }

        foreach (bool road in new bool[] { true, false })
        {
            // GetMask gives null for an empty list, which is why the null check below is needed.
            bool[] mask = editor.GetMask(road, 500, 500, 10, 10);
            int cells = 0;
            if (mask != null)
            {
                foreach (bool cell in mask)
                {
                    if (cell) cells++;
                }
            }
            Console.WriteLine("GetMask(" + road + "): " + (mask == null ? "null" : cells + " cells"));
        }

        editor.CloseEditorWindow();
    }
}
