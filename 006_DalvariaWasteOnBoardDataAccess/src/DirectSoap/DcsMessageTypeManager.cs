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
				if (attribute != null && typeof(DcsMessage).IsAssignableFrom(type))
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
