using System;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	/// <summary>
	/// Identifies the ID and maximum number of instances of a message type in a DCS Message
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	internal sealed class DcsMessageAttribute : Attribute
	{
		private int _messageId;
		private DcsMessageType _type;

		/// <summary>
		/// Identifies a type as a DCS message
		/// </summary>
		/// <param name="messageId">ID of message</param>
		/// <param name="type">Maximum number of instances of this message allowed in a DCS1.5 message</param>
		public DcsMessageAttribute(int messageId, DcsMessageType type)
		{
			MessageId = messageId;
			Type = type;
		}

		public int MessageId
		{
			get
			{
				return _messageId;
			}
			// Private setters make the ID and type fixed after construction.
			private set
			{
				_messageId = value;
			}
		}

		public DcsMessageType Type
		{
			get
			{
				return _type;
			}
			private set
			{
				_type = value;
			}
		}
	}
}
