/*
 * A UIKit view controller, registered for Objective-C as AdminLoginController, with company, user
 * name and password fields, login and cancel buttons and an activity indicator wired in as
 * outlets. It keeps a FleetManagerSession and offers Cancelled and Succeeded events to its owner.
 */
using System;
using Foundation;
using UIKit;
using CoreGraphics;
using Dalvaria.WasteOnBoard.Model.Fleet;

namespace WasteOnBoard
{
	/// <summary>
	/// The registered name is the one native code and interface files use, whatever file holds the
	/// class.
	/// </summary>
	[Register("AdminLoginController")]
	public class AdminLoginController : UIViewController
	{
		#region Constants

		private const string ViewName = "Admin";

		#endregion

		#region Fields
		private FleetManagerSession m_session;
		#endregion

		#region Constructors / Destructor

		public AdminLoginController()
		{
		}

		#endregion

		#region Methods

		public override void DidReceiveMemoryWarning()
		{
		}

		public override void ViewDidLoad()
		{
		}

		void HandleBtnCancelTouchUpInside(object sender, EventArgs e)
		{
		}

		#endregion

		public event EventHandler Cancelled {
			add{}
			remove{}
		}

		public event EventHandler Succeeded {
			add{}
			remove{}
		}

		static void SetupTextField(UITextField tf)
		{
		}

		#region Event Handlers

		void EnableInputFields (bool enable)
		{   

		}

		void HandleBtnLoginhandleTouchUpInside(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The (sender, args) signature fits a handler for an event raised with
		/// FleetManagerSession.LoginEventArgs.
		/// </summary>
		void OnLoginCompleted (object sender, FleetManagerSession.LoginEventArgs args)
		{
		}
		#endregion

		#region XCode Inspectors

		[Outlet]
		UIActivityIndicatorView activityIndicator {set{}}

		[Outlet]
		UIButton btnCancel {set{}}

		[Outlet]
		UIButton btnLogin {set{}}

		[Outlet]
		UITextField txtCompany {set{}}

		[Outlet]
		UITextField txtPassword {set{}}

		[Outlet]
		UITextField txtUserName {set{}}

		void ReleaseDesignerOutlets()
		{
		}
		#endregion
	}
}
