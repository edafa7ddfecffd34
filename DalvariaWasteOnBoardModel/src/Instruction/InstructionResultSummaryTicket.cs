using System;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.Model.Instruction
{
	/// <summary>
	/// The answers given to a job's compliance instructions.
	/// </summary>
	[Serializable]
	public class InstructionResultSummaryTicket
	{
		public List<FieldResult> Results { get; set; }
	}

	/// <summary>
	/// One instruction (Field) under its key, with the record answered for it, if any.
	/// </summary>
	[Serializable]
	public class FieldResult
	{
		public string Key { get; set; }

		public Instruction Field { get; set; }

		public InstructionRecord Result { get; set; }

		public bool Completed { get; set; }
	}

	/// <summary>
	/// The text answered for an instruction.
	/// </summary>
	[Serializable]
	public class InstructionRecord
	{
		public string Text { get; set; }
	}
}
