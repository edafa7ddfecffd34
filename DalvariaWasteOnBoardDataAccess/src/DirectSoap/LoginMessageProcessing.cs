using System;
using System.Linq;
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
			// Without codes of its own the back office takes the DCS reasons an order line is not done.
			result.FailureCodes = message.ReasonsNot.Count > 0 ? message.ReasonsNot
				: Enum.GetValues(typeof(ReasonNot)).Cast<ReasonNot>().Select(r => new Code(((int)r).ToString(System.Globalization.CultureInfo.InvariantCulture), r.ToString().Replace('_', ' '))).ToList();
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
