namespace D2Editor
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Properties of one shape, shown in the property grid. Sizes and the centre are in metres
    /// with Y up, the angle in degrees, Z is the shape's index in the list.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PrimProperties
    {
        // поля, которые задает код и не показывает окно свойств
        public string typeGeom;
        public bool bGroup;
        public bool Hollow;

        public PrimProperties()
        {
            this.TypeObject = "Проезжая часть";
            this.Active = "Включено";
        }

        public PrimProperties(float pixelX, float pixelY) : this()
        { }

        [DisplayName("X, м")]
        public float X { get; set; }

        [DisplayName("Y, м")]
        public float Y { get; set; }

        [DisplayName("Ширина, м")]
        public float Width { get; set; }

        [DisplayName("Высота, м")]
        public float Height { get; set; }

        [DisplayName("Поворот, град.")]
        public float Angle { get; set; }

        [DisplayName("Порядок")]
        public int Z { get; set; }

        [DisplayName("Тип объекта"), TypeConverter(typeof(TypeObjectConverter))]
        public string TypeObject { get; set; }

        [DisplayName("Состояние"), TypeConverter(typeof(ActiveConverter))]
        public string Active { get; set; }

        [DisplayName("Геометрия")]
        public string TypeGeom
        {
            get { return this.typeGeom; }
        }
    }

    // выбор строкового значения только из заданного списка
    [ComVisible(false)]
    public class ListConverter : StringConverter
    {
        private readonly string[] values;

        protected ListConverter(params string[] values)
        {
            this.values = values;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(this.values);
        }
    }

    [ComVisible(false)]
    public class TypeObjectConverter : ListConverter
    {
        public TypeObjectConverter() : base("Фон", "Проезжая часть", "Тротуар")
        { }
    }

    [ComVisible(false)]
    public class ActiveConverter : ListConverter
    {
        public ActiveConverter() : base("Включено", "Выключено")
        { }
    }
}
