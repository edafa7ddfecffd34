/*
 * The session recovery screen: a controller exposing a Done event, with a Done bar button and a
 * table from the designer, plus a nested UITableViewSource type for that table.
 */
using System;

using UIKit;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.DataAccess;
using MessageUI;
using Foundation;
using System.IO.Compression;

namespace WasteOnBoard.RecoverSession
{
	[Register ("RecoverSessionController")]
	public partial class RecoverSessionController : UIViewController
	{
		#region Private Variables

		const string ViewName = "RecoverView";

		#endregion

		#region Constructors

		public RecoverSessionController ()
		{
		}

		#endregion

		#region Override Methods

		public override void DidReceiveMemoryWarning ()
		{
			
		}

		public override void ViewDidLoad ()
		{
			
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Matches the SessionManager.SessionEventArgs signature of SessionManager's session
		/// events.
		/// </summary>
		private void HandleSessionRemoved (object sender, SessionManager.SessionEventArgs e)
		{

		}

		#endregion

		#region Public Methods

		public event EventHandler Done;

		#endregion

		#region Nested Classes

		public class TableViewSource : UITableViewSource
		{
			#region Constructors

			public TableViewSource ()
			{
			}

			#endregion

		}

		#endregion
	}
}
