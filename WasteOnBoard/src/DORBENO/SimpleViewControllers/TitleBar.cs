using System.Collections.ObjectModel;
using UIKit;

namespace WasteOnBoard.DORBENO.SimpleViewControllers
{
	/// <summary>
	/// A bar of title buttons side by side; each added button becomes a subview, laid out in equal widths.
	/// </summary>
	public class TitleBar : UIView
	{
		public TitleBar() : base(new CoreGraphics.CGRect(0, 0, 400, 44))
		{
			Items = new ObservableCollection<TitleBarButton>();
			Items.CollectionChanged += (sender, e) =>
			{
				foreach (var sub in Subviews)
					sub.RemoveFromSuperview();
				var width = Frame.Width / System.Math.Max(1, Items.Count);
				for (int i = 0; i < Items.Count; i++)
				{
					Items[i].Frame = new CoreGraphics.CGRect(i * width, 0, width, Frame.Height);
					AddSubview(Items[i]);
				}
			};
		}

		public ObservableCollection<TitleBarButton> Items { get; private set; }
	}

	/// <summary>
	/// A title shown in a TitleBar; disabled it only shows its text.
	/// </summary>
	public class TitleBarButton : UILabel
	{
		public TitleBarButton(string text)
		{
			Text = text;
		}
	}
}
