/*
 * A checklist item whose answer is kept as text in Value; the integer and positive flags sit
 * beside it, but nothing here parses or checks the value.
 */
using System;
using System.Diagnostics;


namespace Dalvaria.WasteOnBoard.Model.Checklist
{
	[Serializable]
	public class NumericCheckItem : CheckItem
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private bool m_mustBeInteger;
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private bool m_mustBePositive;
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private string m_value;

		public NumericCheckItem()
		{
		}

		/// <summary>
		/// The id and label are accepted but not stored.
		/// </summary>
		public NumericCheckItem(string id, string label)
		{
		}


		public bool MustBeInteger
		{
			set { m_mustBeInteger = value; }
		}

		public bool MustBePositive
		{
			set { m_mustBePositive = value; }
		}

		public string Value
		{
			get { return m_value; }
			set { m_value = value; }
		}
	}
}
