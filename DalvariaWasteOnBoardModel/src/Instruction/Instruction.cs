/*
 * Describes a driver instruction: section, description and detail text, pictures keyed by file
 * name, references to an order line, an order and a route, a time, an author, flags and compliance
 * data. Detail, the references, FromUser and Saved are write-only, while the other values can be
 * read and written. ByFileName turns a list of pictures into the dictionary shape that Pictures
 * holds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Dalvaria.WasteOnBoard.Model.Attachment;

namespace Dalvaria.WasteOnBoard.Model.Instruction
{
	/// <summary>
	/// The values are kept in private fields hidden from the debugger.
	/// </summary>
	[Serializable]
	public class Instruction
	{
		#region Fields

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private string _section;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private string _description;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private string _detail;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private Dictionary <string, Picture> _pictures;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private int _orderLineUniqueIdReference;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private int _orderUniqueIdReference;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private int _routeUniqueReference;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private DateTime _time;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private string _author;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private bool _fromUser;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private bool _saved;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private int _instructionId;

		#endregion

		#region Properties

		public string Section {get {return _section;} set {_section = value;}}

		public string Description {get {return _description;} set {_description = value;}}

		public string Detail {set {_detail = value;}}

		/// <summary>
		/// Pictures is null until it is set; ByFileName always returns a non-null dictionary that
		/// can be assigned here.
		/// </summary>
		public Dictionary <string, Picture> Pictures {get {return _pictures;} set {_pictures = value;}}

		public int OrderLineUniqueIdReference {set {_orderLineUniqueIdReference = value;}}

		public int OrderUniqueIdReference {set {_orderUniqueIdReference = value;}}

		public int RouteUniqueReference {set {_routeUniqueReference = value;}}

		/// <summary>
		/// Time is a non-nullable DateTime, so an instruction that was never given a time reads
		/// DateTime.MinValue.
		/// </summary>
		public DateTime Time {get {return _time;} set {_time = value;}}

		public string Author {get {return _author;} set {_author = value;}}

		public bool FromUser {set {_fromUser = value;}}

		public bool Saved {set {_saved = value;}}

		/// <summary>
		/// InstructionId is 0 until it is set.
		/// </summary>
		public int InstructionId {get {return _instructionId;} set {_instructionId = value;}}

		/// <summary>
		/// A compliance instruction's bin, compliance id, directions of use and whether it may be answered.
		/// </summary>
		public int BinId { get; set; }

		public int ComplianceId { get; set; }

		public string DirectionOfUse { get; set; }

		public string InitialDirectionOfUse { get; set; }

		public bool IsReadOnly { get; set; }

		/// <summary>
		/// The instruction file this instruction was read from; it identifies the instruction.
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		/// Pictures keyed by their file name, as Pictures holds them.
		/// </summary>
		public static Dictionary<string, Picture> ByFileName(IEnumerable<Picture> pictures)
		{
			// A null list gives an empty dictionary rather than null.
			var byName = new Dictionary<string, Picture>();
			if (pictures != null)
				foreach (var picture in pictures)
					byName[picture.LocalFilename] = picture;
			return byName;
		}

		#endregion

		#region Static Fields

		public static readonly string DefaultInstructionTitle;

		#endregion
	}
}
