using System;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Transport;
using Dalvaria.WasteOnBoard.Model;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	/// <summary>
	/// Copies the server's answer to a start-shift request into the login result.
	/// </summary>
	internal static class LoginMessageProcessing
	{
		public static void AcceptStartShiftMessage(LoginResult result, AcceptStartShiftMessage message)
		{
			result.Success = true;
			result.PlateNum = message.PlateNum;
			result.OwnerId = message.OwnerId;
		}

		/// <summary>
		/// Sets up the result for a rejected shift start, which the caller must check before
		/// continuing: its error tells the back office's reason.
		/// </summary>
		public static void RejectStartShift(LoginResult result, RejectStartShiftMessage rejectStartShiftMessage)
		{
			result.Success = false;
			result.Error = new Exception(rejectStartShiftMessage.RejectReason ?? rejectStartShiftMessage.Remarks);
		}
	}
}
