using System;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	/// <summary>
	/// Whether a DCS message is a query (sent by the truck) or a command (sent by the back office).
	/// </summary>
	public enum DcsMessageType
	{
		Query,
		Command
	}

	/// <summary>
	/// What every DCS message carries, whatever its number.
	/// </summary>
	public interface IDcsMessage
	{
		int MessageType { get; }
		string MessageId { get; }
	}

	/// <summary>
	/// Where a message is in its send cycle: Init, then Sending, then SendFailed or SendSucced.
	/// </summary>
	internal enum SendStatus
	{
		Init,
		Sending,
		SendFailed,
		SendSucced
	}

	/// <summary>
	/// Where an order is in its processing, by the DCS order messages: received (OrderMessage),
	/// started (StartOrderMessage), ended (EndOrderMessage).
	/// </summary>
	internal enum OrderState
	{
		Received,
		Started,
		Ended
	}

	/// <summary>
	/// Whether queued messages go out only when asked, or also on the manager's own timer.
	/// </summary>
	public enum FlushMode
	{
		Manual,
		Automatic
	}

	/// <summary>
	/// Decides when queued DCS messages are sent; the polling and the websocket variant share it.
	/// </summary>
	public interface IFlushManager
	{
		event EventHandler FlushRequested;
		FlushMode FlushMode { set; }
		int AutoFlushInterval { set; }
		bool AutoDataSyncEnabled { set; }
		void Flush(int seconds);
		void MessageAdded(DcsMessage message);
	}

	/// <summary>
	/// The DCS back office's session store, which messages point back to once restored. Its
	/// ISessionDal part is in SessionDal.cs.
	/// </summary>
	public partial class SessionDal
	{
	}
}

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	internal interface IStartMessage : IStartEndMessage
	{
		DateTime? StartTime { get; }
	}

	internal interface IEndMessage : IStartEndMessage
	{
		DateTime? EndTime { get; }
	}

	internal interface IEndMessageWithStart : IEndMessage
	{
		DateTime? StartTime { get; }
	}
}
