using System;
using Dalvaria.WasteOnBoard.Model.Location;

namespace Dalvaria.WasteOnBoard.Model.Attachment
{
	///<summary>
	///Checklist item on a docket, actually it is an item inside a customer check list
	///</summary>
	[Serializable]
	public class CheckListItem
	{
		public int Index;
		public string Id;
		bool m_isCompleted;
		public string Title;
		public string Description;
		/// <summary>
		/// Marks an item that has changed locally.
		/// </summary>
		public bool IsModified;

		public CheckListItem()
		{
		}

		public bool IsCompleted
		{
			get { return m_isCompleted; }
			set
			{
				m_isCompleted = value;
			}
		}
	}
}
