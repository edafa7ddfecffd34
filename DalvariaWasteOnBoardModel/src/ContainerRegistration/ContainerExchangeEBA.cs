/*
 * Derives two read-only views from a container exchange's fields and defines the event kinds that
 * EventType holds. Reason composes a summary: an evacuation text with optional risk and
 * state-change notes, or a no-scan note, then a period, then the reject reason's name when the
 * exchange was rejected. IsSendToBackend needs a non-null EventType.
 */
using System;
using System.Text;
using Dalvaria.WasteOnBoard.Model.EBA;

namespace Dalvaria.WasteOnBoard.Model.ContainerRegistration
{
	partial class ContainerExchange
	{
		public string Reason
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				if (EventType == ((int)ExchageEventType.Evacuation))
				{
					sb.Append("EBA, Evacutation");
					if (HasRisk)
						sb.Append(", Risk");

					if (NoEnhancedStateChange)
						sb.Append(", NoEnhancedState Change");

				}
				else if (mNoScanContainer)
				{
					sb.Append("No Scan");
				}

				if (sb.Length > 0)
					sb.Append(".");

				if (mReject)
				{
					sb.AppendFormat("Reject Reason: {0}.", Enum.GetName(typeof(RejectReason), mRejectReason));
				}
				return sb.ToString();


			}
		}

		public bool IsSendToBackend
		{
			get
			{
				var eventType = EventType;
				// True for any of the five defined kinds, since all are listed; any other number
				// counts only with mCreateEba set.
				return eventType != null && (mCreateEba || eventType == (int)ExchageEventType.Hazardous || eventType == (int)ExchageEventType.Evacuation ||
				       eventType == (int)ExchageEventType.Broken || eventType == (int)ExchageEventType.NotPlaced || eventType == (int)ExchageEventType.RiskFull);
			}
		}
	}

	/// <summary>
	/// Kinds of event a container exchange reports (ContainerExchange.EventType).
	/// </summary>
	public enum ExchageEventType
	{
		Evacuation,
		Hazardous,
		Broken,
		NotPlaced,
		RiskFull
	}
}
