// Stand-in for MonoTouch.Dialog: a view added to a section becomes an element that keeps that view.
using UIKit;

namespace MonoTouch.Dialog
{
	public partial class UIViewElement : Element
	{
		public UIViewElement(string caption, UIView view, bool transparent) : base(caption)
		{
			View = view;
			Transparent = transparent;
		}

		public UIView View { get; }
		public bool Transparent { get; }
	}

	public partial class Section
	{
		public void Add(UIView view) => Add(new UIViewElement(null, view, false));
	}
}
