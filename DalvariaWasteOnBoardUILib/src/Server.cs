using System;

namespace Dalvaria.WasteOnBoard.UILib
{
	/// <summary>
	/// The server the fleet screens load trucks and trails from.
	/// </summary>
	public class Server
	{
		public static readonly Server Instance = new Server ();

		/// <summary>
		/// The server's current date; the server runs on this machine's clock.
		/// </summary>
		public DateTime CurrDate
		{
			get { return DateTime.Today; }
		}
	}
}
