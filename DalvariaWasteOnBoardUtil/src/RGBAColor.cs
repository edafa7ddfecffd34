/*
 * Holds red, green, blue and alpha as ints behind write-only properties; the three-value
 * constructor gives alpha 0, and no range is checked.
 */
using CoreAnimation;

namespace Dalvaria.WasteOnBoard.Util
{
	public struct RGBAColor
	{
		int m_red;
		int m_green;
		int m_blue;
		int m_alpha;

		public RGBAColor(int red, int green, int blue)
			: this(red, green, blue, 0)
		{

		}

		public RGBAColor(int red, int green, int blue, int alpha)
			: this()
		{
			Red = red;
			Green = green;
			Blue = blue;
			Alpha = alpha;
		}

		public int Red
		{
			set { m_red = value; }
		}

		public int Green
		{
			set { m_green = value; }
		}

		public int Blue
		{
			set { m_blue = value; }
		}

		public int Alpha
		{
			set { m_alpha = value; }
		}
	}
}
