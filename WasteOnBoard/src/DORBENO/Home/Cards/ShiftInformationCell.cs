using System;
using System.Diagnostics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.DORBENO.Home.Cards
{
    [Register("ShiftInformationCell")]
    public class ShiftInformationCell : UITableViewCell, IUpdatableView
	{
		#region Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UILabel _lblCurrentDriver;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UILabel _lblLoginTime;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UILabel _lblStartTime;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UILabel _lblTeam;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UILabel _lblTruck;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UILabel _lblTaskOfService;
		private string _truckinfo;
		public static readonly NSString Key = new NSString ("ShiftInformationCell");
		public static readonly UINib Nib;

		private static readonly string NotApplicable;
		private static readonly string NotStarted;

		#endregion

		static ShiftInformationCell ()
		{
			Nib = UINib.FromName ("ShiftInformationCell", NSBundle.MainBundle);

			NotApplicable = "N/A";
			NotStarted = "Not started";
		}

		public ShiftInformationCell (IntPtr handle) : base (handle)
		{
		}

		public ShiftInformationCell ()
		{
		}

		public Session Session { get; set; }


		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
		}

		public void UpdateView ()
		{
			var session = AppDelegateCommon.SharedInstance.Session;

			_lblTruck.Text = TruckInfo;
			_lblTeam.Text = TeamInfo;
			_lblLoginTime.Text = LoginDateTimeStr;
			_lblStartTime.Text = RunInfo;
			_lblCurrentDriver.Text = session.DriverName;
			if (session.Routes.Count > 0)
			{
				_lblTaskOfService.Text = session.Routes[0].DisplayName;
			}
		}

		private string TruckInfo
		{
			get
			{
				var session = AppDelegateCommon.SharedInstance.Session;

				return session.TruckNr + (!string.IsNullOrEmpty (_truckinfo) ? " (" + _truckinfo + ")" : string.Empty);
			}
		}

		private string TeamInfo
		{
			get
			{
				var session = AppDelegateCommon.SharedInstance.Session;

				if (session == null || session.CompanyInfo == null
				    || session.DriversTeam == null)
				{
					return NotApplicable;
				}
				return session.CompanyInfo.Name + " - " + session.DriversTeam.TeamCode;
			}
		}

		private string LoginDateTimeStr
		{
			get
			{
				var session = AppDelegateCommon.SharedInstance.Session;

				if (session == null || !session.LoginDate.HasValue)
				{
					return NotApplicable;
				}
				return session.LoginDate.Value.ToShortTimeString ();
			}
		}

		private string RunInfo
		{
			get
			{
				var session = AppDelegateCommon.SharedInstance.Session;

				if (session == null || session.Routes == null )
				{
					return NotApplicable;
				}
				if (session.Routes.Count > 0)
				{
					return session.Routes[0].DisplayName;
				}
				return string.Empty;
			}
		}

		#region Outlets

		[Outlet]
		private UILabel lblCurrentDriver
		{
			get { return _lblCurrentDriver; }
			set { _lblCurrentDriver = value; }
		}

		[Outlet]
		private UILabel lblLoginTime
		{
			get { return _lblLoginTime; }
			set { _lblLoginTime = value; }
		}

		[Outlet]
		private UILabel lblStartTime
		{
			get { return _lblStartTime; }
			set { _lblStartTime = value; }
		}

		[Outlet]
		private UILabel lblTeam
		{
			get { return _lblTeam; }
			set { _lblTeam = value; }
		}

		[Outlet]
		private UILabel lblTruck
		{
			get { return _lblTruck; }
			set { _lblTruck = value; }
		}

		[System.CodeDom.Compiler.GeneratedCode("iOS Designer", "1.0")]
		[Outlet]
		private UILabel lblTaskOfService
		{
			get { return _lblTaskOfService; }
			set { _lblTaskOfService = value; }
		}

		#endregion Outlets

		#region Manual code

		private void ReleaseDesignerOutlets ()
		{

		}

		#endregion Manual code
    }
}
