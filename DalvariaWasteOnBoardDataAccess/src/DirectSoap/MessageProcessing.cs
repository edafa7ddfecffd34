using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Timers;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.Features;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Container = Dalvaria.WasteOnBoard.Model.ContainerRegistration.Container;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	public static partial class MessageProcessing
	{
		#region private class SessionSummary

		/// <summary>
		/// Collects route and job changes and reports them through a timer, so several updates show
		/// as one notification.
		/// </summary>
		private class SessionSummary
		{
			private readonly Timer _timer;
			/// <summary>
			/// Guards the collections, since the timer callback runs on a different thread from the
			/// updates.
			/// </summary>
			private readonly object _syncroot;
			private readonly Dictionary<string, int> _jobs;
			private readonly Dictionary<string, bool> _routes;
			/// <summary>
			/// Data errors are shown along with the summary instead of one at a time.
			/// </summary>
			private readonly List<string> _errors;

			public SessionSummary()
			{
			}

			public Session Session
			{
				set
				{
					
				}
			}

			private void ShowNotificationForUpdate()
			{
				
			}

			/// <summary>
			/// Shows the gathered summary, then clears it so the next round starts empty.
			/// </summary>
			private void SessionUpdateTimerElapsed(Object sender, ElapsedEventArgs e)
			{
				
			}

			private void SortJobRouteBased()
			{
				
			}

			public void UpdateSummary(Route route, bool modified)
			{
				
			}

			public void UpdateDataError(string error)
			{
				
			}

			public void UpdateSummary(Job job)
			{
			}

			private void Clear()
			{
				
			}
		}
		#endregion

		private const string LogSource = "MessageProcessing";
		private static readonly SessionSummary Summary = new SessionSummary();
		/// <summary>
		/// Handlers are looked up by the exact runtime type of the message; a handler returns a
		/// bool result.
		/// </summary>
		private static readonly Dictionary<Type, Func<SessionDal, DcsMessage, JobOperationCollection, bool>> MessageHandlers = new Dictionary<Type, Func<SessionDal, DcsMessage, JobOperationCollection, bool>>();
		/// <summary>
		/// Tolerance for comparing floating-point values instead of testing them for exact
		/// equality.
		/// </summary>
		private const double Epsilon = 0.00001;
		/// <summary>
		/// Holds the last tip-site vendor number across all messages, as the field is static.
		/// </summary>
		private static int _lastTipSiteVendorNumber = 0;

		/// <summary>
		/// Wraps a typed handler so it can be kept in the untyped table; one handler per message
		/// type.
		/// </summary>
		private static void AddMessageHandler<T>(Dictionary<Type, Func<SessionDal, DcsMessage, JobOperationCollection, bool>> result, Func<SessionDal, T, JobOperationCollection, bool> handler) where T : DcsMessage
		{
			result[typeof(T)] = (dal, message, operations) => handler(dal, (T)message, operations);
		}

		static MessageProcessing()
		{
			AddMessageHandler<RouteMessage>(MessageHandlers, ProcessRoute);
			AddMessageHandler<OrderMessage>(MessageHandlers, ProcessOrder);
			AddMessageHandler<OrderLineMessage>(MessageHandlers, ProcessOrderLine);
			AddMessageHandler<MessageToMobileMessage>(MessageHandlers, ProcessMessageToMobile);
			AddMessageHandler<ShiftPersonOnConfirmMessage>(MessageHandlers, ProcessShiftPersonOnConfirm);
			AddMessageHandler<ShiftPersonOnRejectMessage>(MessageHandlers, ProcessShiftPersonOnReject);
			AddMessageHandler<AcceptStartShiftMessage>(MessageHandlers, ProcessShiftAcceptance);
		}

		/// <summary>
		/// Turns what the back office sent into the DAL's routes, orders and jobs. A job the back office
		/// adds after the log-on goes into operations (when given) for the session to take. A message
		/// with no handler (the answers the caller reads itself) is passed over. True when any changed.
		/// </summary>
		internal static bool Process(SessionDal dal, IEnumerable<DcsMessage> messages, JobOperationCollection operations)
		{
			var changed = false;
			foreach (var message in messages)
			{
				Func<SessionDal, DcsMessage, JobOperationCollection, bool> handler;
				if (!MessageHandlers.TryGetValue(message.GetType(), out handler))
					continue;
				try
				{
					changed |= handler(dal, message, operations);
				}
				catch (Exception ex)
				{
					Dalvaria.WasteOnBoard.Util.Logger.DataError(LogSource, message.GetType().Name + ": " + ex.Message);
				}
			}
			return changed;
		}

		/// <summary>
		/// A route by its unique id, new or updated. Routes of different truck schedules are driven in
		/// different shifts; without a schedule each route is its own.
		/// </summary>
		private static bool ProcessRoute(SessionDal dal, RouteMessage message, JobOperationCollection operations)
		{
			var id = message.RouteUniqueIdReference ?? 0;
			var route = dal.Routes.FirstOrDefault(r => r.RouteUniqueId == id);
			if (route == null)
			{
				route = new Route { RouteUniqueId = id };
				dal.Routes.Add(route);
			}
			route.Number = message.RouteCode;
			route.SessionKey = dal.SessionKey;
			route.ShiftNumber = message.TruckScheduleUniqueIdReference ?? id.ToString(System.Globalization.CultureInfo.InvariantCulture);
			route.Sequence = message.SequenceNumber ?? dal.Routes.Count;
			route.PreDrivenRouteId = message.PreDrivenRouteUniqueIdReference;
			route.InfoLines = new[] { message.InfoLine1, message.InfoLine2 }.Where(l => !string.IsNullOrEmpty(l)).ToList();
			SetRouteDisplayName(message.RouteDescription ?? message.RouteCode, dal.Session, route);
			TakeRouteRecords(dal, message, route);
			return true;
		}

		private static bool ProcessOrder(SessionDal dal, OrderMessage message, JobOperationCollection operations)
		{
			var id = message.OrderUniqueIdReference ?? 0;
			OrderInformation order;
			if (!dal.Orders.TryGetValue(id, out order))
				dal.Orders[id] = order = new OrderInformation();
			order.Order = message;
			order.OrderState = OrderState.Received;
			TakeOrderRecords(dal, message, order);
			return true;
		}

		/// <summary>
		/// An order line is a job of its order, on its route in the line's sequence.
		/// </summary>
		private static bool ProcessOrderLine(SessionDal dal, OrderLineMessage message, JobOperationCollection operations)
		{
			OrderInformation order;
			var orderId = message.OrderUniqueIdReference ?? 0;
			if (!dal.Orders.TryGetValue(orderId, out order))
				dal.Orders[orderId] = order = new OrderInformation();
			var extra = order.Jobs.FirstOrDefault(j => j.JobUniqueId == (message.OrderLineUniqueIdReference ?? 0));
			var added = extra == null;
			if (added)
			{
				extra = new JobExtra();
				order.Jobs.Add(extra);
			}
			extra.OrderDetail = message;
			extra.Order = order;
			var job = new Job();
			extra.Job = job;
			job.Extra = extra;
			UpdateSequenceDisplayJobRouteBased(extra, job);
			TakeOrderLineRecords(dal, message, order, extra, job);
			var route = dal.Routes.FirstOrDefault(r => r.RouteUniqueId == job.RouteId);
			if (route != null && added)
			{
				route.Jobs.Add(job);
				route.Jobs.Sort((a, b) => a.Sequence.CompareTo(b.Sequence));
			}
			if (operations != null)
				operations.Add(new JobOperation(job, added ? OperationAction.Add : OperationAction.Modify));
			return true;
		}

		/// <summary>
		/// A broadcast is shown at once through the broadcast feature; any other text joins the
		/// session's driver messages, unread.
		/// </summary>
		private static bool ProcessMessageToMobile(SessionDal dal, MessageToMobileMessage message, JobOperationCollection operations)
		{
			if (message.TextType == MessageType.Broadcast)
			{
				if (BroadCast != null)
					BroadCast.ShowNotification(message.Title, message.MessageText);
				return false;
			}
			var session = dal.Session;
			if (session == null)
				return false;
			lock (session.DriverMessages.SyncRoot)
				session.DriverMessages.Add(new DriverMessage(DriverMessageSource.Dispatcher, null, session.TruckNr)
				{
					Direction = DriverMessageDirection.Incoming, IsUnread = true, Text = message.MessageText,
					Time = message.SendTime ?? DateTime.Now, Status = DriverMessageStatus.Delivered
				});
			session.UpdateUnreadMessage();
			return true;
		}

		/// <summary>
		/// Set by the app at start (DORBENO/MomServer/BroadCastFeature).
		/// </summary>
		public static IBroadCast BroadCast
		{
			get;
			set;
		}

		private static void UpdateJobFilterForMultipleRoutes(ISessionDal session)
		{
			
		}

		/// <summary>
		/// The name the route is shown with (the route picker, the route cards): "code - description".
		/// </summary>
		private static void SetRouteDisplayName(string name, Session session, Route route)
		{
			route.DisplayName = string.IsNullOrEmpty(route.Number) || name == route.Number ? name : route.Number + " - " + name;
		}

		/// <summary>
		/// Orders the displayed jobs by the route sequence of each job.
		/// </summary>
		private static void UpdateSequenceDisplayJobRouteBased(JobExtra jobExtra, Job job)
		{
			job.SequenceDisplay = jobExtra.JobSiteSequence.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Set by the app at start (DORBENO/DocumentSaver).
		/// </summary>
		public static IDocumentSaver DocumentSaver
		{
			get;
			set;
		}
	}
}
