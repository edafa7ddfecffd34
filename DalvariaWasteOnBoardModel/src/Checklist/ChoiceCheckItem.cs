/*
 * A checklist item answered by picking among predefined codes, optionally with free text. It
 * stores the choice list, the answer code, the selected choice text and the custom text side by
 * side, and nothing here links one to another.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;


namespace Dalvaria.WasteOnBoard.Model.Checklist
{
	[Serializable]
	public class ChoiceCheckItem : CheckItem
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private bool m_compactStyle;
		private List<Code> m_predefinedChoices;
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private Code m_answer;
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private string m_selectedPredefinedChoice;
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private bool m_allowCustomText;
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private string m_customText;

		public ChoiceCheckItem()
		{
			m_predefinedChoices = new List<Code>();
		}

		/// <summary>
		/// The id and label are accepted but not stored here, and the parameterless base
		/// constructor runs; only the empty choice list is set up.
		/// </summary>
		public ChoiceCheckItem(string id, string label)
		{
			m_predefinedChoices = new List<Code>();
		}

		public ChoiceCheckItem(string id, string label, List<Code> predefinedChoices)
		{
			// A null choice list is replaced with an empty one, so PredefinedChoices is never
			// null.
			m_predefinedChoices = predefinedChoices ?? new List<Code>();
		}


		public bool CompactStyle
		{
			set { m_compactStyle = value; }
		}

		/// <summary>
		/// Returns the list itself, so callers fill or edit the choices in place. There is no
		/// setter, so the list is never swapped for another after construction.
		/// </summary>
		public List<Code> PredefinedChoices
		{
			get { return m_predefinedChoices; }
		}

		public Code Answer
		{
			set { m_answer = value; }
		}

		public string SelectedPredefinedChoice
		{
			get { return m_selectedPredefinedChoice; }
			set { m_selectedPredefinedChoice = value; }
		}

		public bool AllowCustomText
		{
			set { m_allowCustomText = value; }
		}

		/// <summary>
		/// CustomText is stored whatever AllowCustomText holds; this class never checks one against
		/// the other.
		/// </summary>
		public string CustomText
		{
			get { return m_customText; }
			set { m_customText = value; }
		}

		/// <summary>
		/// Whether more than one predefined choice may be selected.
		/// </summary>
		public bool MultipleSel { get; set; }
	}
}
