using System;
using UIKit;
using MessageUI;
using Foundation;
using Dalvaria.WasteOnBoard.DataAccess;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.RecoverSession
{
	[Register ("SessionCell")]
	public partial class SessionCell : UITableViewCell
	{
		/// <summary>
		/// Reuse key for dequeuing session cells from the table.
		/// </summary>
		public static readonly NSString Key = new NSString ("SessionCell");
		public static readonly UINib Nib;

		#region Constructors

		public SessionCell (IntPtr handle) : base (handle)
		{
		}
		#endregion

		#region Private Actions

		/// <summary>
		/// The selector names in these Action attributes must match the actions wired in the cell's
		/// interface file, or the buttons do nothing.
		/// </summary>
		[Action ("DoForceUpload:")]
		void DoForceUpload (NSObject sender)
		{
		}

		[Action ("DoSendViaEmail:")]
		void DoSendViaEmail (NSObject sender)
		{
		}

		/// <summary>
		/// async void, so an exception here cannot be awaited or caught by a caller.
		/// </summary>
		private async void ShowEmailComposer ()
		{
		}

		[Action ("DoRemove:")]
		void DoRemove (NSObject sender)
		{
		}

		#endregion

		#region Public Methods

		public SessionInfo SessionInfo { set {
			}
		}

		public void UpdateView ()
		{
		}

		#endregion
	}
}
