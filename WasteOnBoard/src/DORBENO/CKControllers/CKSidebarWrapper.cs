/*
 * A plain holder for one sidebar entry's state. The bar item, selection flag, badge text, name and
 * title are stored and returned as set. Controller returns the view controller passed at
 * construction. TryDeeplink matches when the first argument equals Name.
 */
using Dalvaria.WasteOnBoard.UILib.CKSidebar;
using UIKit;

namespace WasteOnBoard.DORBENO.CKControllers
{
	public class CkSidebarWrapper : Dalvaria.WasteOnBoard.UILib.CKSidebar.Badge.ICKBadgeSidebarItem
	{
		private CKSideBarItem _barItem;
		public CKSideBarItem BarItem
		{
			get { return _barItem; }
			set { _barItem = value; }
		}

		private bool _isSelected;
		private string _badgeText;
		private string _name;
		private string _title;

		/// <summary>
		/// Both constructors store only the controller argument; the icon strings are not kept.
		/// </summary>
		public CkSidebarWrapper(string icon, UIViewController controller)
		{
			_controller = controller;
		}

		public CkSidebarWrapper(string iconSelected, string iconUnSelected, UIViewController controller)
		{
			_controller = controller;
		}

		private readonly UIViewController _controller;
		public UIViewController Controller
		{
			get
			{
				return _controller;
			}
		}

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				_isSelected = value;
			}
		}

		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
			}
		}

		public bool TryDeeplink(System.Collections.Generic.List<string> args) => args.Count > 0 && args[0] == Name; // the link names this item

		public string BadgeText
		{
			get { return _badgeText; }
			set
			{
				_badgeText = value;
			}
		}

		public string Title
		{
			get { return _title; }
			set
			{
				_title = value;
			}
		}
	}
}
