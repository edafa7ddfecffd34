using System;

using Foundation;
using ObjCRuntime;

namespace Beltetec {
	/// <summary>
	/// Every member here has an empty body, so calls do nothing and the write-only setters keep no
	/// value.
	/// </summary>
	public class RscMgr {
		public RscMgr() {}
		public void Init() {}
		public RscMgrDelegate Delegate { set {} }
		public int Baud { set {} }
		public int GetModemStatus { set {} }
		public int GetReadBytesAvailable { set {} }
		public void Open() {}
		public void SetStopBits(StopBitsType type) {}
		public void Write(byte[] data, int offset, int count) {}
	}

	/// <summary>
	/// Subclasses must override all four notices, though nothing shown in RscMgr ever calls them.
	/// </summary>
	public abstract class RscMgrDelegate {
		public abstract void ReadBytesAvailable (int len);
		public abstract void PortStatusChanged ();
		public abstract void CableConnected (string protocol);
		public abstract void CableDisconnected ();
	}

}
