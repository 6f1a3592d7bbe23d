using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using D2Editor;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Drives the editor window as the designer wires it: its private handlers and fields by
// reflection, with real mouse, key and drag arguments. Picture 500 x 500 at 10 px per metre:
// metre (x; y) stands at pixel (250+10x; 250-10y).
static class Ui
{
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    public static object Call(object o, string method, params object[] args)
    {
        return o.GetType().GetMethod(method, Any).Invoke(o, args);
    }

    public static T Get<T>(Form1 f, string field)
    {
        return (T)typeof(Form1).GetField(field, Any).GetValue(f);
    }

    public static Prim Selected(Form1 f)
    {
        return Get<Prim>(f, "Selected");
    }

    public static void Mouse(Form1 f, string what, float x, float y, MouseButtons button = MouseButtons.Left)
    {
        Call(f, "pictureBox1_Mouse" + what, f.pictureBox1, new MouseEventArgs(button, 1, (int)x, (int)y, 0));
    }

    public static void Click(Form1 f, float x, float y)
    {
        Mouse(f, "Down", x, y);
        Mouse(f, "Up", x, y);
    }

    public static void Drag(Form1 f, PointF from, float x, float y)
    {
        Mouse(f, "Down", from.X, from.Y);
        Mouse(f, "Move", x, y);
        Mouse(f, "Up", x, y);
    }

    public static void Key(Form1 f, Keys key)
    {
        Call(f, "Form1_KeyDown", f, new KeyEventArgs(key));
    }

    // opens the Правка menu, then picks the item
    public static void Menu(Form1 f, string item)
    {
        Call(f, "editToolStripMenuItem_DropDownOpening", null, EventArgs.Empty);
        Get<ToolStripItem>(f, item).PerformClick();
    }

    // opens the context menu with a right click, then picks the item
    public static void Context(Form1 f, float x, float y, string item)
    {
        Mouse(f, "Down", x, y, MouseButtons.Right);
        Get<ToolStripItem>(f, item).PerformClick();
        Get<ContextMenuStrip>(f, "contextMenuStrip1").Close();
    }

    // what the property grid does when the user types a value in the row with this label
    public static void Grid(Form1 f, string label, object value)
    {
        f.pictureBox1.Refresh();
        GridItem root = Get<PropertyGrid>(f, "PrimPropertyGrid").SelectedGridItem;
        while (root.Parent != null) root = root.Parent;
        foreach (GridItem category in root.GridItems)
            foreach (GridItem row in category.GridItems)
                if (row.Label == label)
                    Call(row, "SetValue", value, null);
    }

    public static Bitmap Paint(Form1 f)
    {
        Bitmap shot = new Bitmap(500, 500);
        using (Graphics g = Graphics.FromImage(shot))
            Call(f, "pictureBox1_Paint", f.pictureBox1, new PaintEventArgs(g, new Rectangle(0, 0, 500, 500)));
        return shot;
    }

    // Shows the editor as the calling program does; act runs inside the window's own loop and
    // closes it, and the save question, when asked, gets the given answer.
    public static int Modal(D2Editor.D2Editor ed, Action<Form1> act, string answer = "No")
    {
        Form1 f = ed.mainWin.EditorWindow;
        Exception failed = null;
        Timer start = new Timer(), reply = new Timer();
        start.Tick += (s, e) =>
        {
            start.Stop();
            f.BeginInvoke((MethodInvoker)delegate
            {
                try { act(f); }
                catch (Exception x) { failed = x; f.Close(); }
            });
        };
        reply.Tick += (s, e) =>
        {
            Button button = null;
            foreach (Form box in Application.OpenForms)
                if (box.GetType().Name == "MessageBoxForm")
                    foreach (Control c in box.Controls)
                        if (c.Text == answer) button = (Button)c;
            if (button != null) button.PerformClick();
        };
        start.Start();
        reply.Start();
        int result = ed.ShowEditorWindow();
        start.Dispose();
        reply.Dispose();
        if (failed != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failed).Throw();
        return result;
    }
}
