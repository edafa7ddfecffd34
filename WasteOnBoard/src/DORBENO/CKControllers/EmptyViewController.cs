/*
 * Two minimal controllers. EmptyViewController only passes its load and appear calls to the base
 * class. EmptySideBarItem is a sidebar item that stores selection, badge text, name and bar item
 * exactly as given.
 */
using UIKit;
using Foundation;
using Dalvaria.WasteOnBoard.UILib.CKSidebar;
using Dalvaria.WasteOnBoard.UILib.CKSidebar.Badge;

namespace WasteOnBoard.DORBENO.CKControllers
{
	public class EmptyViewController : UIViewController
	{
		public EmptyViewController() : base()
		{
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
		}

		public override void ViewDidAppear(bool animated)
		{
			base.ViewDidAppear(animated);
		}
	}

	public class EmptySideBarItem : UIViewController, ICKBadgeSidebarItem
	{
		private bool _isSelected;

		private string _badgeText;

		private string _name;
		private CKSideBarItem _barItem;

		public EmptySideBarItem() : base()
		{
		}

		public bool IsSelected
		{
			get { return _isSelected; }
			set { _isSelected = value; }
		}

		public string BadgeText
		{
			get { return _badgeText; }
			set { _badgeText = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public bool TryDeeplink(System.Collections.Generic.List<string> args) => args.Count > 0 && args[0] == Name; // the link names this item

		public CKSideBarItem BarItem
		{
			get { return _barItem; }
			set { _barItem = value; }
		}

		/// <summary>
		/// Has no setter and is never assigned, so it returns null.
		/// </summary>
		public UIViewController Controller { get; }
	}

}
