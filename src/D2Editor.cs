using System.Resources;
using System.Collections;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
namespace D2Editor
{
	// автоматическая генерация всех методов и свойств класса, которые будут доступны из COM
	[ClassInterface(ClassInterfaceType.AutoDual)]				
	// класс редактора, доступный из COM
	public class D2Editor : System.Collections.IEnumerable
	{
		// поля для хранения значений методов и свойств объектов COM-класса
		public Form2 mainWin;                    // форма редактора
		public System.Collections.ArrayList Prims;              // массив для хранения примитивов
		public bool Changed;                     // наличие изменений, сделанных пользователем в редакторе
		public float pixelX=10.0f, pixelY=10.0f;       // количество точек на единицу длины
		public int pictWidth=500, pictHeight=500;  // размеры изображения в точках
	
		// конструктор
		public D2Editor()                       // конструктор
		{
			Prims=new ArrayList();     // создание объекта Prims - массива примитивов
			// Prims is passed by reference, so the form works on the same list that AddToList
			// fills and the enumerator walks.
			mainWin=new Form2(ref Prims,pictWidth,pictHeight,pixelX,pixelY);      // создание формы редактора
		}

		//предоставление клиенту возможности работы с примитивами нащего объекта с помощью foreach
		public System.Collections.IEnumerator GetEnumerator()
		{   
			// создание объекта-перечислителя в массиве объектов
			return Prims.GetEnumerator();
		}

		// число примитивов 
		public int GetCount()   
		{
			return Prims.Count;
		}

		// подсчет количества активных примитивов каждого типа
		public void GetActiveCount(ref int rects, ref int trians, ref int ellips)           
		{             
			// The counters are reset first, so the caller's incoming values are ignored.
			rects=0; trians=0; ellips=0;             
			foreach (Prim pr in Prims)
			{
				if (pr.Prop.TypeGeom=="Прямоугольник" && pr.Prop.Active=="Включено") rects++;
				if (pr.Prop.TypeGeom=="Треугольник" && pr.Prop.Active=="Включено") trians++;
				if (pr.Prop.TypeGeom=="Эллипс" && pr.Prop.Active=="Включено") ellips++;
			}   
		}

		// добавление примитива в массив
		public void AddToList(string typeGe, int z, float x, float y, float Wid,float Heig, float angl, string typeObj, string activ)   // добавление примитива в массив
		{
			// создание примитива заданного типа
			Prim prim; 
			// Any type string other than the rectangle or triangle names produces an ellipse, so
			// an unknown type is stored as an ellipse.
			if (typeGe=="Прямоугольник") prim =new Rect(pictWidth,pictHeight,pixelX,pixelY); 
			else
			if (typeGe=="Треугольник") prim= new Trian(pictWidth,pictHeight,pixelX,pixelY); 
			else prim=new Ellip(pictWidth,pictHeight,pixelX,pixelY); 
			// присвоение значений свойствам
			prim.Prop.Width=Wid;
			prim.Prop.Height=Heig;
			prim.Prop.Z = z;
			prim.Prop.X=x;
			prim.Prop.Y=y;  
			prim.Prop.Angle=angl;
			prim.Prop.Active=activ;
			prim.Prop.TypeObject=typeObj; 
			// установка положения и размеров изображаемого примитива
			prim.SetSize((prim.Prop.X-0.5f*prim.Prop.Width+0.5f*pictWidth/pixelX)*pixelX,(((0.5f*pictHeight)/pixelY-prim.Prop.Y)-0.5f*prim.Prop.Height)*pixelY,prim.Prop.Z,prim.Prop.Width*pixelX,prim.Prop.Height*pixelY,prim.Prop.Angle,pictWidth,pictHeight,pixelX,pixelY);
			// добавление примитива в массив
			Prims.Add(prim);            
		}

		//отображение окна с картинкой на экране
		public int ShowEditorWindow()           
		{
			mainWin.EditorWindow.ShowDialog();
			// Only result 1 marks the scene as changed; any other result clears nothing and
			// returns 0.
			switch(mainWin.EditorWindow.Result) 
			  {
			case 1: Changed=true; 
			  return 1;  
			case 0: Changed=false; 
			  return 0; 
			  default: return 0; 
		    }  
		}

		// установка параметров изображения
		public void SetPictureSize(int width, int height, float PixelX, float PixelY)    
		{
			// значения основных параметров классов
			pictWidth=width;
			pictHeight=height;
			pixelX=PixelX;
			pixelY=PixelY;
			// параметры окна редактора
			mainWin.EditorWindow.SetPictureSize(pictWidth,pictHeight,pixelX,pixelY);
			// параметры изображений примитивов
			Prim.pictWidth=width;
			Prim.pictHeight=height;
			Prim.pixelX=PixelX;
			Prim.pixelY=PixelY;
		}

		// проверка совпадения размеров изображения
		public bool ComparePictureSize(int width, int height, float PixelX, float PixelY)    
		{
			// Exact float comparison: pixel scales that differ by rounding are treated as
			// different sizes.
			if (width==pictWidth && height==pictHeight && PixelX==pixelX && PixelY==pixelY) return true; 
			return false;
		}

		// закрытие окна редактора
		public void CloseEditorWindow()         
		{
			mainWin.EditorWindow.CloseAndDispose();
		}

		//Предоставление клиенту возможности получить маску примитивов
		public bool [] GetMask(bool road, int widthWind, int lengthWind, float pixelX,float pixelY)
		{
			return mainWin.EditorWindow.GetMask(road,widthWind,lengthWind, pixelX,pixelY);
		}

		// Предоставление клиенту возможности подучить информацию о примитивах
		public void GetPrim(int i, ref int z, ref float x, ref float y, ref float width, ref float height, ref float ang, ref int geom, ref int roadPavFon, ref int active)
		{
			// An index outside 0..Count-1 throws before any out value is written.
			z=((Prim)Prims[i]).Prop.Z;
			x=((Prim)Prims[i]).Prop.X;
			y=((Prim)Prims[i]).Prop.Y;
			width=((Prim)Prims[i]).Prop.Width;
			height=((Prim)Prims[i]).Prop.Height;
			ang=((Prim)Prims[i]).Prop.Angle;
			// If TypeGeom matches none of the names, geom keeps the value the caller passed in;
			// the same holds for roadPavFon below.
			if(((Prim)Prims[i]).Prop.TypeGeom=="Прямоугольник") geom=0;
			if(((Prim)Prims[i]).Prop.TypeGeom=="Треугольник") geom=1;
			if(((Prim)Prims[i]).Prop.TypeGeom=="Эллипс") geom=2;
			
			if(((Prim)Prims[i]).Prop.TypeObject=="Фон") roadPavFon=0;
			if(((Prim)Prims[i]).Prop.TypeObject=="Проезжая часть") roadPavFon=1;
			if(((Prim)Prims[i]).Prop.TypeObject=="Тротуар") roadPavFon=2;
			
			// Any Active value other than the exact "on" string is reported as inactive.
			if(((Prim)Prims[i]).Prop.Active=="Включено") active=1; else active=0;				
		}		
	} // класс с основными методами
}  // пространство имен
