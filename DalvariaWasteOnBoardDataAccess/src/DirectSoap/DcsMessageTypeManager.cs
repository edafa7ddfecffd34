using System;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	/// <summary>
	/// Allows easy access to available DCS Message Types
	/// </summary>
	public static class DcsMessageTypeManager
	{
		/// <summary>
		/// Maps the message ID numbers to the classes that implement them.
		/// </summary>
		private static readonly Dictionary<int, Type> s_messageTypes;

		/// <summary>
		/// Filled once in the static constructor and read-only afterwards.
		/// </summary>
		static DcsMessageTypeManager()
		{
			s_messageTypes = new Dictionary<int, Type>();
			foreach (var type in typeof(DcsMessage).Assembly.GetTypes())
			{
				var attribute = (DcsMessageAttribute)Attribute.GetCustomAttribute(type, typeof(DcsMessageAttribute));
				// A number both sides use (109: ShiftPersonOn and its confirmation) is the command's: what
				// comes in is the back office's.
				if (attribute != null && typeof(DcsMessage).IsAssignableFrom(type)
					&& (attribute.Type == DcsMessageType.Command || !s_messageTypes.ContainsKey(attribute.MessageId)))
					s_messageTypes[attribute.MessageId] = type;
			}
		}

		/// <summary>
		/// A new message of the class that implements this number, or null when none does.
		/// </summary>
		public static DcsMessage CreateMessage(int messageId)
		{
			Type type;
			return s_messageTypes.TryGetValue(messageId, out type) ? (DcsMessage)Activator.CreateInstance(type, true) : null;
		}
	}
}
