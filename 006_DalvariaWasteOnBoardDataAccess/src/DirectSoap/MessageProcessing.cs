using System;
using System.Collections.Generic;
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
	public static class MessageProcessing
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

		private static void SetRouteDisplayName(string name, Session session, Route route)
		{
			
		}

		/// <summary>
		/// Orders the displayed jobs by the route sequence of each job.
		/// </summary>
		private static void UpdateSequenceDisplayJobRouteBased(JobExtra jobExtra, Job job)
		{
			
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
