using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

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
