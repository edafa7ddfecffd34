/*
 * Holds a named group of checklist items with its identifying and classification text, and counts
 * how many of its items are still unchecked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;


namespace Dalvaria.WasteOnBoard.Model.Checklist
{
	[Serializable]
	public class CheckItemGroup
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private string m_id;
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private string m_name;
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private string m_description;
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private string m_serviceType;
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private string m_wasteType;
		private List<CheckItem> m_items;
		public CheckItemGroup()
		{
			// The item list starts empty and is only reached through the Items getter.
			m_items = new List<CheckItem>();
		}

		public string Id
		{
			set { m_id = value; }
		}
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}
		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		public string ServiceType
		{
			set { m_serviceType = value; }
		}
		public string WasteType
		{
			set { m_wasteType = value; }
		}

		/// <summary>
		/// Returns the live list, so callers add and remove items on it directly, and
		/// UncheckedCount sees those changes on its next read.
		/// </summary>
		public List<CheckItem> Items
		{
			get { return m_items; }
		}

		/// <summary>
		/// Builds a new filtered list on each read and returns its length, so an empty group gives
		/// 0.
		/// </summary>
		public int UncheckedCount
		{
			get { return m_items.FindAll(i => !i.IsChecked).Count; }
		}
	}
}
