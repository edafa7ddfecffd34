using System;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	/// <summary>
	/// Base for all messages exchanged with the server; serializable so queued messages survive
	/// being stored.
	/// </summary>
	[Serializable]
	public abstract class DcsMessage : IDcsMessage
	{
		/// <summary>
		/// The session is excluded from serialization, so it must be set again after a message is
		/// restored.
		/// </summary>
		[NonSerialized]
		private SessionDal m_Session;
		private string m_MessageId;
		private string m_MobileId;
		private string m_Id;
		private int m_Status;
		private int m_Priority;
		private string m_DcsGroup;
		/// <summary>
		/// Tracks where the message is in the send cycle, separately from the server-side Status.
		/// </summary>
		private SendStatus m_SendStatus;
		private int m_MessageType;
		/// <summary>
		/// Selects whether the payload goes through file transfer instead of the normal message
		/// path.
		/// </summary>
		private bool m_useFileTransfer;
		private const string LogSource = "DcsMessage";
		/// <summary>
		/// Static, so the same character table is shared by every message instance.
		/// </summary>
		private static Dictionary<string, int> _asciiCharactersTables = null;

		/// <summary>
		/// The number identifies the message type and is fixed for each subclass.
		/// </summary>
		protected DcsMessage(int number)
		{
		}

		#region Id property
		public SessionDal SessionDal
		{
			set
			{
			}
		}

		public string MessageId
		{
			set
			{
			}
		}

		public string MobileId
		{
			set
			{
			}
		}

		public string Id
		{
			set
			{
			}
		}

		public DateTime CreatedDateTime
		{
			set
			{
			}
		}
		#endregion

		public int Status
		{
			set
			{
			}
		}

		public int Priority
		{
			set
			{
			}
		}

		public string DcsGroup
		{
			set
			{
			}
		}

		public int MessageType
		{
			set
			{
			}
		}

		/// <summary>
		/// Lets a message be held back until this time instead of going out at once.
		/// </summary>
		internal DateTime PreferredSendTime { get; set; }
		internal bool IsSeparator { set { } }
		#region Send status

		internal SendStatus SendStatus
		{
			set
			{
			}
		}
		#endregion

		#region Sending events
		/// <summary>
		/// Send hooks; subclasses override them to react before sending, on failure, or on success.
		/// </summary>
		public virtual void OnBeforeSend()
		{
		}

		public virtual void OnSendFailed(Exception exception)
		{
		}

		public virtual void OnSendSucceed()
		{
		}
		#endregion

		protected virtual void SerializeXmlHeader(System.Xml.XmlWriter writer)
		{
		}

		protected virtual void DeserializeXmlHeader(System.Xml.XmlReader reader)
		{
		}

		/// <summary>
		/// The raw overloads write the value without escaping, so the caller must supply valid XML
		/// content.
		/// </summary>
		protected void WriteElementStringRaw(System.Xml.XmlWriter writer, string element, string value)
		{
		}

		protected void WriteElementStringRaw(System.Xml.XmlWriter writer, string element, byte[] value)
		{
		}

		protected void WriteElementString(System.Xml.XmlWriter writer, string element, string value)
		{
		}
	}
}
