using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.Model;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	// The truck's devices, as DCS messages: a weight the on-board scale adds to a job is weigh data
	// (WeighDataFromOBS) of the job's order line; an arm lift is an HWS lift, of the job in progress.
	public partial class SessionDal : IArmLiftSessionDal
	{
		/// <summary>
		/// The weight each job was last reported to the back office with, by job number.
		/// </summary>
		private readonly Dictionary<string, float> m_reportedWeight = new Dictionary<string, float>();

		/// <summary>
		/// What the job weighs more (or less) than it was reported with goes out as one weighing.
		/// </summary>
		private void ReportWeight(Job job, OrderLineMessage line)
		{
			float reported;
			m_reportedWeight.TryGetValue(job.JobNumber ?? "", out reported);
			if (line == null || job.WeightInKg == reported)
				return;
			Queue(new WeighDataFromOBSMessage
			{
				RouteUniqueIdReference = job.RouteId, OrderUniqueIdReference = line.OrderUniqueIdReference, OrderLineUniqueIdReference = line.OrderLineUniqueIdReference,
				Weight = (int)Math.Round(job.WeightInKg - reported), Weightime = DateTime.Now
			});
			m_reportedWeight[job.JobNumber ?? ""] = job.WeightInKg;
		}

		/// <summary>
		/// A lift on the route being driven, of the job in progress' order line; without one the lift
		/// matches no job.
		/// </summary>
		public void RegisterLift(Job job)
		{
			var line = job == null ? null : OrderLineOf(job);
			Queue(new HWSLiftMessage
			{
				RouteUniqueIdReference = Session == null || Session.CurrentRoute == null ? (int?)null : Session.CurrentRoute.RouteUniqueId,
				OrderUniqueIdReference = line == null ? null : line.OrderUniqueIdReference,
				OrderLineUniqueIdReference = line == null ? null : line.OrderLineUniqueIdReference,
				MatchType = line == null ? LiftMatchType.NoMatch : (LiftMatchType?)null,
				Time = DateTime.Now
			});
		}
	}
}
