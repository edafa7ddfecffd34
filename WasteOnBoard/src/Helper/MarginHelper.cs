using System.Linq;
using CoreGraphics;
using UIKit;

namespace WasteOnBoard
{
	/// <summary>
	/// The space around a view inside its parent, in points.
	/// </summary>
	public class Margins
	{
		public Margins(float left, float top, float right, float bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public float Left { get; set; }
		public float Top { get; set; }
		public float Right { get; set; }
		public float Bottom { get; set; }
	}

	/// <summary>
	/// Margins of the screens laid out for the iPad, and how they change on a phone.
	/// </summary>
	public static class MarginHelper
	{
		/// <summary>The screen width the layouts are drawn for.</summary>
		private const float PadWidth = 1024;

		/// <summary>
		/// The margins of a frame: its left and top edge; the space right and below is not known from the frame alone.
		/// </summary>
		public static Margins GetMargins(this CGRect frame)
		{
			return new Margins((float)frame.X, (float)frame.Y, 0, 0);
		}

		/// <summary>
		/// The left and right margins scaled from the iPad's width to the screen's.
		/// </summary>
		public static Margins GetMarginsForPhone(Margins margins)
		{
			var scale = (float)UIScreen.MainScreen.Bounds.Width / PadWidth;
			return new Margins(margins.Left * scale, margins.Top, margins.Right * scale, margins.Bottom);
		}

		/// <summary>
		/// Drops the given constraints of the view and places the view at the margins' left and top edge.
		/// </summary>
		public static void ChangeMarginContraints(this UIView view, NSLayoutConstraint[] constraints, Margins margins)
		{
			view.RemoveConstraints(constraints.Where(c => c != null).ToArray());
			var frame = view.Frame;
			view.Frame = new CGRect(margins.Left, margins.Top, frame.Width, frame.Height);
		}
	}
}
