using System;
using System.Collections.Generic;
using System.Linq;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.Model.Gully;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	/// <summary>
	/// The records of the run as their DCS messages: disposals with their weighings (tip records),
	/// fuel stops, bin movements, container exchanges, transport documents and gullies.
	/// </summary>
	public partial class SessionDal
	{
		private const string ContainerExchangeReason = "CONTAINER EXCHANGE";

		#region Tips and fuel stops

		/// <summary>
		/// A tip record is a disposal at its tip site with its weighing, from its route (route
		/// disposal), from its jobs' orders (each its own), or else without an order, on the route
		/// being driven. The weight is the net weight in kilograms, the ticket the docket number.
		/// </summary>
		public void AddTipRecord(TipRecord rec)
		{
			var now = DateTime.Now;
			int? route = rec.RouteNr != 0 ? rec.RouteNr : RouteId;
			var weight = (int)Math.Round(rec.WeightNet);
			var site = Session == null ? null : Session.GetRouteOnlyTipSites.FirstOrDefault(s => s.Id == rec.TipSiteId);
			var wasteFlow = rec.WasteTypeUom != null ? rec.WasteTypeUom.WasteTypeCode : site == null ? null : site.FirstUomStr;
			switch (rec.WasteDisposalType)
			{
				case WasteDisposalType.Route:
					Queue(new StartDisposalFromRouteMessage { RouteUniqueIdReference = route, StartTime = now, OdoMeter = Odometer });
					Queue(new WeighingDetailsForRouteMessage { RouteUniqueIdReference = route, StartTime = now, WeighTicketNumber = rec.DocketNum, Weight = weight, WasteFlowNumber = wasteFlow, FollowUpSheet = rec.FolluwUpNumber });
					Queue(new EndDisposalFromRouteMessage { RouteUniqueIdReference = route, EndTime = now, OdoMeter = Odometer });
					break;
				case WasteDisposalType.Job:
				case WasteDisposalType.Orderline:
					foreach (var job in (rec.JobNumbers ?? new List<string>()).Select(JobOf).Where(j => j != null && OrderLineOf(j) != null))
					{
						var line = OrderLineOf(job);
						Queue(new StartDisposalFromOrderMessage { RouteUniqueIdReference = line.RouteUniqueIdReference, OrderUniqueIdReference = line.OrderUniqueIdReference, StartTime = now, OdoMeter = Odometer });
						Queue(new WeighingDetailsForOrderMessage
						{
							RouteUniqueIdReference = line.RouteUniqueIdReference, OrderUniqueIdReference = line.OrderUniqueIdReference,
							OrderLineUniqueIdReference = rec.WasteDisposalType == WasteDisposalType.Orderline ? line.OrderLineUniqueIdReference : null,
							WeighOrderNumber = rec.DocketNum, Weight = weight, WasteFlowNumber = rec.WasteTypeUom == null ? job.WasteFlowNumber ?? wasteFlow : wasteFlow
						});
						Queue(new EndDisposalFromOrderMessage { RouteUniqueIdReference = line.RouteUniqueIdReference, OrderUniqueIdReference = line.OrderUniqueIdReference, EndTime = now, OdoMeter = Odometer });
					}
					break;
				default:
					Queue(new StartDisposalWithoutOrderMessage { RouteUniqueIdReference = route, StartTime = now, OdoMeter = Odometer });
					Queue(new WeighingDetailsWithoutOrderMessage { RouteUniqueIdReference = route, StartTime = now, EndTime = now, WeighTicketNumber = rec.DocketNum, Weight = weight, WasteFlowNumber = wasteFlow });
					Queue(new EndDisposalWithoutOrderMessage { RouteUniqueIdReference = route, StartTime = now, EndTime = now, OdoMeter = Odometer });
					break;
			}
		}

		/// <summary>
		/// DCS takes back no disposal: a record deleted is told as a remark (TIP_DELETED) with its
		/// ticket and weight.
		/// </summary>
		public void DeleteTipRecord(TipRecord rec)
		{
			Queue(new RemarkMessage { RouteUniqueIdReference = rec.RouteNr != 0 ? rec.RouteNr : RouteId, Shift = ShiftCode, RemarkType = "TIP_DELETED", Remark = rec.DocketNum, RemarkAmount = (int)Math.Round(rec.WeightNet), Time = DateTime.Now });
		}

		/// <summary>
		/// A fuel stop is a refuelling of the truck at the station: its start and its end with the
		/// litres, the cost, the station and the receipt number.
		/// </summary>
		public void AddFuelStopRecord(FuelStopRecord rec)
		{
			int? odometer = rec.OdometerInt != 0 ? rec.OdometerInt : Odometer;
			Queue(new StartFuelingMessage { RouteUniqueIdReference = RouteId, StartTime = rec.FuelStopAt, OdoMeter = odometer });
			Queue(new EndRefuelingMessage
			{
				StartTime = rec.FuelStopAt, EndTime = rec.FuelStopAt, Shift = ShiftCode, ShiftSequence = m_driverSequence, RouteUniqueIdReference = RouteId,
				OdoMeter = odometer, ItemRefueled = ItemRefueled.Truck, CompanyName = rec.FuelStationName, Litres = (int)Math.Round(rec.QtyInLitresFloat),
				Amount = (int)Math.Round(rec.CostFloat), Remarks = rec.ReceiptNum
			});
		}

		/// <summary>
		/// DCS takes back no refuelling: a fuel stop deleted is told as a remark (FUELSTOP_DELETED)
		/// with its receipt and litres.
		/// </summary>
		public void DeleteFuelStopRecord(FuelStopRecord rec)
		{
			Queue(new RemarkMessage { RouteUniqueIdReference = RouteId, Shift = ShiftCode, RemarkType = "FUELSTOP_DELETED", Remark = rec.ReceiptNum, RemarkAmount = (int)Math.Round(rec.QtyInLitresFloat), Time = DateTime.Now });
		}

		#endregion

		#region Bins

		/// <summary>
		/// A bin put on or off the truck is a container on or off it (ContainerExchange, the bin's
		/// serial number), on the order line of the movement's job; a bin emptied at a tip site or
		/// given its destination is a remark on it with the movement's action.
		/// </summary>
		public void AddBinTrackingRecord(BinItem bin, BinMovement record)
		{
			var line = record.JobNumber == null ? null : OrderLineOf(record.JobNumber);
			if (record.Action == BinMovementAction.PutOnTheTruck || record.Action == BinMovementAction.PutOffTheTruck)
				Queue(new ContainerExchangeMessage
				{
					RouteUniqueIdReference = line == null ? RouteId : line.RouteUniqueIdReference, OrderUniqueIdReference = line == null ? null : line.OrderUniqueIdReference,
					OrderLineUniqueIdRef = line == null ? null : line.OrderLineUniqueIdReference, OdoMeter = Odometer, Time = record.Time,
					ContainerOn = record.Action == BinMovementAction.PutOnTheTruck ? bin.SerialNum : null,
					ContainerOff = record.Action == BinMovementAction.PutOffTheTruck ? bin.SerialNum : null
				});
			else
				Queue(new RemarkMessage
				{
					RouteUniqueIdReference = line == null ? RouteId : line.RouteUniqueIdReference, OrderUniqueIdReference = line == null ? null : line.OrderUniqueIdReference,
					OrderLineUniqueIdReference = line == null ? null : line.OrderLineUniqueIdReference, Shift = ShiftCode,
					RemarkType = record.Action.ToString().ToUpperInvariant(), Remark = bin.SerialNum, Time = record.Time
				});
		}

		#endregion

		#region Container exchanges

		/// <summary>
		/// The back office checks an exchange: the deposited container goes on the truck, the
		/// set-up one off it (a ContainerExchange each), and it answers each with a
		/// ForceContainerExchange, that names a reject reason when it refuses the container. A
		/// refusal goes on the exchange: the deposited or the set-up container, or both.
		/// </summary>
		public bool ValidContainerExchange(ContainerExchange exchange)
		{
			var answer = Ask(new DcsMessage[] { ExchangeMessage(exchange, true, null), ExchangeMessage(exchange, false, null) }, DcsNumber<ForceContainerExchangeMessage>());
			if (answer == null)
				return false;
			var refused = answer.OfType<ForceContainerExchangeMessage>().Where(m => m.RejectReason != null).ToList();
			if (refused.Count == 0)
				return true;
			var deposited = refused.Any(m => m.ContainerOn != null);
			var setUp = refused.Any(m => m.ContainerOff != null);
			var reason = deposited && setUp ? RejectReason.All : deposited ? RejectReason.DepositedContainer : RejectReason.SetupContainer;
			exchange.RejectReason = (int)reason;
			exchange.RejectDescription = EnumDescriptionAttribute.TextOf(reason);
			return false;
		}

		/// <summary>
		/// The refused containers of an exchange are sent again as forced (ForceContainerExchange
		/// with the reason they were refused for).
		/// </summary>
		public bool ForceContainerExchange(ContainerExchange exchange)
		{
			var reason = exchange.RejectReason ?? (int)RejectReason.All;
			var messages = new List<DcsMessage>();
			if (reason != (int)RejectReason.SetupContainer)
				messages.Add(ExchangeMessage(exchange, true, reason));
			if (reason != (int)RejectReason.DepositedContainer)
				messages.Add(ExchangeMessage(exchange, false, reason));
			return SendNow(messages.ToArray());
		}

		/// <summary>
		/// The start and end of an exchange (the removal of the container, the set-up of the new
		/// one) are a miscellaneous action of the truck on the exchange's order.
		/// </summary>
		public void RegisterStartTimeOfExchange(ContainerExchange exchange)
		{
			Queue(new StartMiscelleneousActionsMessage
			{
				Shift = ShiftCode, RouteUniqueIdReference = exchange.RouteId, OrderUniqueIdReference = exchange.OrderId,
				StartTime = exchange.StartTime ?? DateTime.Now, OdoMeter = exchange.StartMeter ?? Odometer, Reason = ContainerExchangeReason
			});
		}

		public void RegisterEndTimeOfExchange(ContainerExchange exchange)
		{
			Queue(new EndMiscelleneousActionsMessage
			{
				Shift = ShiftCode, RouteUniqueIdReference = exchange.RouteId, OrderUniqueIdReference = exchange.OrderId,
				StartTime = exchange.StartTime, EndTime = exchange.EndTime ?? DateTime.Now, OdoMeter = Odometer, Reason = ContainerExchangeReason,
				Remarks = exchange.DepositedContainer + " / " + exchange.SetUpContainer
			});
		}

		/// <summary>
		/// One side of the exchange: the deposited container on the truck, or the set-up one off it;
		/// with a reason, sent as forced.
		/// </summary>
		private DcsMessage ExchangeMessage(ContainerExchange exchange, bool deposited, int? forcedReason)
		{
			var on = deposited ? exchange.DepositedContainer : null;
			var off = deposited ? null : exchange.SetUpContainer;
			if (forcedReason != null)
				return new ForceContainerExchangeMessage { RouteUniqueIdReference = exchange.RouteId, OrderUniqueIdReference = exchange.OrderId, OrderLineUniqueIdRef = exchange.OrderLineId, ContainerOn = on, ContainerOff = off, RejectReason = forcedReason, OdoMeter = Odometer, Time = DateTime.Now };
			return new ContainerExchangeMessage { RouteUniqueIdReference = exchange.RouteId, OrderUniqueIdReference = exchange.OrderId, OrderLineUniqueIdRef = exchange.OrderLineId, ContainerOn = on, ContainerOff = off, OdoMeter = Odometer, Time = DateTime.Now };
		}

		#endregion

		#region Transport documents and gullies

		/// <summary>
		/// The driver switched a transport document on or off (EbaActivate), for its route, and for
		/// an order and order line when they are given (0: none).
		/// </summary>
		public void ActivatedEBA(bool activated, string documentId, int routeId, string wasteFlowNumber, int order = 0, int orderline = 0)
		{
			Queue(new EbaActivateMessage
			{
				DocumentId = documentId, Activated = activated ? IntBoolean.True : IntBoolean.False, RouteUniqueIdReference = routeId == 0 ? (int?)null : routeId,
				OrderUniqueIdReference = order == 0 ? (int?)null : order, OrderLineUniqueIdRef = orderline == 0 ? (int?)null : orderline, WasteFlowNumber = wasteFlowNumber
			});
		}

		/// <summary>
		/// A gully cleaned (GullyCleaned) or not (GullyNotCleaned, with its reasons: up to five,
		/// each its number and text; the free text of Other as its text).
		/// </summary>
		public void RegisterGully(Model.Gully.Gully gully)
		{
			IGullyMessage message = gully.IsCleaned == true ? (IGullyMessage)new GullyCleanedMessage { Time = gully.ProcessTime ?? DateTime.Now } : new GullyNotCleanedMessage { Time = gully.ProcessTime ?? DateTime.Now };
			message.RouteUniqueIdReference = gully.RouteId;
			message.OrderUniqueIdReference = gully.OrderId;
			message.OrderLineUniqueIdReference = gully.OrderlineId;
			message.XCoord = gully.Longitude == null ? (int?)null : (int)Math.Round(gully.Longitude.Value * 1e6);
			message.YCoord = gully.Latitude == null ? (int?)null : (int)Math.Round(gully.Latitude.Value * 1e6);
			var reasons = gully.Reasons.Select(r => r.Reason).Distinct().Take(5).ToList();
			var numbers = new Action<int?>[] { n => message.RemarkNumber1 = n, n => message.RemarkNumber2 = n, n => message.RemarkNumber3 = n, n => message.RemarkNumber4 = n, n => message.RemarkNumber5 = n };
			var texts = new Action<string>[] { t => message.Remark1 = t, t => message.Remark2 = t, t => message.Remark3 = t, t => message.Remark4 = t, t => message.Remark5 = t };
			for (int i = 0; i < reasons.Count; i++)
			{
				numbers[i]((int)reasons[i]);
				texts[i](reasons[i] == GullyReasonType.Other && !string.IsNullOrEmpty(gully.CustomReason.Value) ? gully.CustomReason.Value : EnumDescriptionAttribute.TextOf(reasons[i]));
			}
			Queue((DcsMessage)message);
		}

		#endregion

		/// <summary>
		/// The session's job with that number and its order line; null for a job the back office did
		/// not send.
		/// </summary>
		private OrderLineMessage OrderLineOf(string jobNumber)
		{
			var job = JobOf(jobNumber);
			return job == null ? null : OrderLineOf(job);
		}

		private Job JobOf(string jobNumber)
		{
			return Session == null ? null : Session.Jobs.FirstOrDefault(j => j.JobNumber == jobNumber);
		}

		/// <summary>
		/// Sends the messages at once and waits for an answer of the expected number; null when the
		/// back office could not be reached.
		/// </summary>
		private List<DcsMessage> Ask(DcsMessage[] messages, int expected)
		{
			foreach (var message in messages)
			{
				message.SessionDal = this;
				message.MobileId = DeviceId;
			}
			try
			{
				var answer = m_server.SendAndWait(messages, new[] { expected });
				lock (Lock)
					m_archived.AddRange(messages);
				MessageProcessing.Process(this, answer, RemoteOperations);
				return answer;
			}
			catch (Exception ex)
			{
				Logger.Error(LogSource, ex);
				return null;
			}
		}
	}
}
