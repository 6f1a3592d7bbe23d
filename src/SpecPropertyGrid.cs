namespace D2Editor
{
    // окно свойств примитива в редакторе
    public class SpecPropertyGrid : System.Windows.Forms.PropertyGrid
    {
    }
}
