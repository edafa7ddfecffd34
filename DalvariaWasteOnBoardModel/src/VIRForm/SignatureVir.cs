/*
 * Models a signature item of a VIR form that holds the driver's signature and name. The item
 * counts as valid only when both are present.
 */
using System;
using System.Diagnostics;
using Dalvaria.WasteOnBoard.Model.Attachment;

namespace Dalvaria.WasteOnBoard.Model.VIRForm
{
	[Serializable]
	public class SignatureVir : BaseVir
	{
		#region Properties

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private Signature _signature;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private string _driverName;

		public Signature Signature { get { return _signature; } set { _signature = value;} }

		public override string Answer { get; }

		public override BaseKind Kind { get; }

		public string DriverName { get { return _driverName; } set { _driverName = value; } }

		public override string Question { get; }

		/// <summary>
		/// Valid once the driver has signed and given a name.
		/// </summary>
		public override bool IsValid()
		{
			// A whitespace-only name such as " " still passes, because only null and empty names
			// are refused.
			return _signature != null && !string.IsNullOrEmpty(_driverName);
		}

		#endregion
	}
}
