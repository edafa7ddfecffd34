using System;


namespace Dalvaria.WasteOnBoard.Util
{
    /// <summary>
    /// Attaches an image name to an enum member.
    /// </summary>
    public class EnumImageAttribute : Attribute
    {
        private readonly string _image;

        public EnumImageAttribute(string image) 
        {
            _image = image;
        }

        public virtual string Image 
        {
            get { return _image; }
        }
    }

    /// <summary>
    /// Attaches display text to an enum member.
    /// </summary>
    public class EnumDescriptionAttribute : Attribute
    {
        readonly string _text;

        public EnumDescriptionAttribute(string text)
        {
            _text = text;
        }

        public virtual string Text
        {
            get { return _text; }
        }

        /// <summary>
        /// The display text of an enum member: its description, or its name when it has none.
        /// </summary>
        public static string TextOf(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (EnumDescriptionAttribute)GetCustomAttribute(field, typeof(EnumDescriptionAttribute));
            return attribute == null ? value.ToString() : attribute.Text;
        }
    }

    /// <summary>
    /// Text is treated as a resource key and looked up through R.SouceGet each time it is read.
    /// </summary>
    public class SREnumDescriptionAttribute : EnumDescriptionAttribute
    {
        public SREnumDescriptionAttribute(string text) : base(text)
        {
        }

        public override string Text
        {
            get
            {
                return R.SouceGet(base.Text);
            }
        }
    }
}
