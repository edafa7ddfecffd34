/*
 * Keeps Instruction items in an observable, serializable collection whose debugger view lists its
 * elements through EnumerableDebuggerTypeProxy.
 */
using System;
using System.Diagnostics;
using Dalvaria.WasteOnBoard.Model.Attachment;

namespace Dalvaria.WasteOnBoard.Model.Instruction
{
	[Serializable]
	[DebuggerTypeProxy (typeof (EnumerableDebuggerTypeProxy))]
	public class InstructionCollection : ObservableCollectionBase<Instruction>
	{
		#region Setup

		private readonly object _syncroot;

		#endregion
	}
}
