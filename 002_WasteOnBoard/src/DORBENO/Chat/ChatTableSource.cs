using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Chat;
using Dalvaria.WasteOnBoard.Model.Extensions;
using UIPasteboard = UIKit.UIPasteboard;

namespace WasteOnBoard.DORBENO.Chat
{
	/// <summary>
	/// The session argument is accepted but not kept.
	/// </summary>
	public class ChatTableSource : UITableViewSource
	{
		public ChatTableSource(Session session)
		{
		}
	}
}
