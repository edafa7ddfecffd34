using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.DriverMessages;
using Dalvaria.WasteOnBoard.Model.Settings;


namespace WasteOnBoard.DriverMessages
{
	partial class DriverMessageController
	{
		[Outlet]
		private UIButton btnSendReply { get; set; }

		[Outlet]
		private UITableView messageTableView { get; set; }

		void ReleaseDesignerOutlets()
		{
			DisposeOutlets(btnSendReply, messageTableView);
		}

		private partial class TableViewSource : UITableViewSource
		{
			private DriverMessageController m_controller;
			public TableViewSource(DriverMessageController controller)
			{
				m_controller = controller;
			}
		}
	}
}
