/*
 * Defines an event-argument type nested in the session manager. It derives from EventArgs and is
 * constructed from a SessionInfo value, so it fits the standard .NET event-handler pattern.
 */
using System;
using System.Net.Cache;
using Model;
using global::Util;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.DataAccess;
using Dalvaria.WasteOnBoard.DataAccess.DirectFormDownload;
using Dalvaria.WasteOnBoard.DataAccess.DirectMappingDownload;
using Dalvaria.WasteOnBoard.DataAccess.DirectMOM;
using Dalvaria.WasteOnBoard.DataAccess.DirectMOM.Transport;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;

namespace Dalvaria.WasteOnBoard.DataAccess {
	public class SessionManager {
		public class SessionEventArgs : EventArgs {
			public SessionEventArgs(SessionInfo info){
			}
		}
	}
}
