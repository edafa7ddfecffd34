using System;
using System.Threading.Tasks;
using Foundation;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard.DORBENO
{
	public enum OperatingMode
	{
		Offline,
		Online
	}

	/// <summary>
	/// The DORBENO screens' view of the running app: the app delegate's session, the log, the
	/// DORBENO settings in the user defaults and the session's connection state.
	/// </summary>
	public class ApplicationContext
	{
		static readonly ApplicationContext _current = new ApplicationContext ();

		public static ApplicationContext Current { get { return _current; } }

		readonly ContextSettings _settings = new ContextSettings ();
		readonly ContextLogger _logger = new ContextLogger ();
		Session _hookedSession;
		EventHandler _connectionStatusChanged;

		public Session Session { get { return AppDelegateCommon.SharedInstance == null ? null : AppDelegateCommon.SharedInstance.Session; } }

		public ContextSettings Settings { get { return _settings; } }

		public ContextLogger Logger { get { return _logger; } }

		public void SaveSettings ()
		{
			NSUserDefaults.StandardUserDefaults.Synchronize ();
		}

		public OperatingMode ConnectionStatus
		{
			get { return Session != null && Session.IsOnline == OnlineState.Online ? OperatingMode.Online : OperatingMode.Offline; }
		}

		/// <summary>
		/// Raised when the current session reports a change of its connection.
		/// </summary>
		public event EventHandler ConnectionStatusChanged
		{
			add
			{
				_connectionStatusChanged += value;
				var session = Session;
				if (session != null && session != _hookedSession)
				{
					if (_hookedSession != null)
						_hookedSession.ConnectionStatusChanged -= OnConnectionStatusChanged;
					session.ConnectionStatusChanged += OnConnectionStatusChanged;
					_hookedSession = session;
				}
			}
			remove { _connectionStatusChanged -= value; }
		}

		void OnConnectionStatusChanged (object sender, EventArgs e)
		{
			var handler = _connectionStatusChanged;
			if (handler != null)
				handler (this, e);
		}

		public void TrackScreen (string viewName)
		{
			if (AppDelegateCommon.SharedInstance != null)
				AppDelegateCommon.SharedInstance.TrackView (viewName);
		}

		public class ContextSettings
		{
			static NSUserDefaults Defaults { get { return NSUserDefaults.StandardUserDefaults; } }

			public bool DocumentsAutoDownload
			{
				get { return Defaults.BoolForKey ("DocumentsAutoDownload"); }
				set { Defaults.SetBool (value, "DocumentsAutoDownload"); }
			}

			public bool PromptForEndBreak
			{
				get { return Defaults.BoolForKey ("PromptForEndBreak"); }
				set { Defaults.SetBool (value, "PromptForEndBreak"); }
			}

			public int LogFilesToBeAttachedDays
			{
				get { return (int)Defaults.IntForKey ("LogFilesToBeAttachedDays"); }
				set { Defaults.SetInt (value, "LogFilesToBeAttachedDays"); }
			}

			public bool LogFilesToBeAttached
			{
				get { return Defaults.BoolForKey ("LogFilesToBeAttached"); }
				set { Defaults.SetBool (value, "LogFilesToBeAttached"); }
			}

			/// <summary>
			/// The logged-off session is over: the login screen shows, and logs on again through it.
			/// </summary>
			public void Logout (Session session)
			{
				if (AppDelegateCommon.SharedInstance != null && AppDelegateCommon.SharedInstance.Session == session)
					AppDelegateCommon.SharedInstance.ShowLoginScreen (null);
			}
		}

		public class ContextLogger
		{
			public void Write (string message, string source)
			{
				Dalvaria.WasteOnBoard.Util.Logger.Info (source, message);
			}

			public void WriteVerbose (string message, string source)
			{
				Dalvaria.WasteOnBoard.Util.Logger.Debug (source, message);
			}
		}
	}

	public static class TaskExtensions
	{
		/// <summary>
		/// Hands the task's result to onSuccess; a faulted or cancelled task is logged and calls
		/// onError instead.
		/// </summary>
		public static Task HandleAnyError<T> (this Task<T> task, Action<T> onSuccess, Action onError = null)
		{
			return task.ContinueWith (t =>
			{
				if (t.IsFaulted || t.IsCanceled)
				{
					Dalvaria.WasteOnBoard.Util.Logger.Warn ("HandleAnyError", t.Exception != null ? t.Exception.GetBaseException ().Message : "cancelled");
					if (onError != null)
						onError ();
					return;
				}
				onSuccess (t.Result);
			});
		}
	}

	/// <summary>
	/// The day's figures for the statistics card: mileage, fuel stops and tip visits.
	/// </summary>
	public class StatsResponse
	{
		public string Mileage { get; set; }
		public int FuelStops { get; set; }
		public int TipVisits { get; set; }
	}

	public static class ProcessExtensions
	{
		/// <summary>
		/// Reads the figures from the context's session off the calling thread.
		/// </summary>
		public static Task<StatsResponse> GetStats (ApplicationContext context)
		{
			return Task.Run (() =>
			{
				var session = context.Session;
				if (session == null)
					throw new InvalidOperationException ("No session");
				return new StatsResponse
				{
					Mileage = string.Format (System.Globalization.CultureInfo.InvariantCulture, "{0:0.0} km", session.Mileage),
					FuelStops = session.FuelStopRecords == null ? 0 : session.FuelStopRecords.Count,
					TipVisits = session.TipRecords == null ? 0 : session.TipRecords.Count
				};
			});
		}
	}
}
