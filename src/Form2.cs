using System.Collections;
namespace D2Editor
{
	// объект, создающий окно редактора на массиве примитивов класса D2Editor
	public class Form2
	{
		public Form1 EditorWindow;               // окно редактора

		// конструктор
		public Form2(ref ArrayList Prims, int pictWidth, int pictHeight, float pixelX, float pixelY)
		{
			// окно работает с тем же массивом, что и D2Editor
			EditorWindow=new Form1(ref Prims,pictWidth,pictHeight,pixelX,pixelY);
		}
	}
}
