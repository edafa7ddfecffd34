/*
 * Shows the session's driver messages in a table and lets the driver start a reply. ViewDidLoad
 * sets the reply button's titles and installs a TableViewSource bound to this controller. Tapping
 * the button builds a DriverMessageData for the current job site and opens a DraftReplyController
 * in a popover anchored to the button. Showing the view marks every message as read. UpdateList
 * and ShowLastMessage read the shared session each time, hide the reply button when there are no
 * messages and scroll to the last row; the two message handlers run that work on the main thread.
 */
using System;
using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.DriverMessages;
using Dalvaria.WasteOnBoard.Model.Settings;



namespace WasteOnBoard.DriverMessages
{
	[Register("DriverMessageController")]
	public partial class DriverMessageController : UIViewController
	{
		private const string ViewName = "DriverMessage";

		private UIPopoverController m_popOver;
		/// <summary>
		/// Created in ViewDidLoad. Until then it is null, so the Session setter has no effect
		/// before the view loads.
		/// </summary>
		private TableViewSource m_messageTableViewSource;
		/// <summary>
		/// Chooses where ViewDidLoad takes the reply button's text: false uses the text constant,
		/// true the shared CommonText reply text.
		/// </summary>
		private static readonly bool m_customText = false;
		public DriverMessageController()
		{
		}
	
		public override void DidReceiveMemoryWarning()
		{
		}

        public override void ViewDidLoad()
        {
            ViewLayoutHelper.LoadPortraitImage(this, @"Images/wrach_Container.png");
            base.ViewDidLoad();
 
			if (!m_customText)
			{
				// The same title is set for the Normal and Disabled states, so the button keeps
				// its label while disabled.
				btnSendReply.SetTitle(TextConstants.GetText("DRIVER_MESSAGE_REPLY"), UIControlState.Normal);
				btnSendReply.SetTitle(TextConstants.GetText("DRIVER_MESSAGE_REPLY"), UIControlState.Disabled);				
			}
			else 
			{
				btnSendReply.SetTitle(CommonText.Instance.DriverMessageReplyText, UIControlState.Normal);
				btnSendReply.SetTitle(CommonText.Instance.DriverMessageReplyText, UIControlState.Disabled);
			}
			// A clear background lets whatever is behind the table show through.
			messageTableView.BackgroundColor = UIColor.Clear;
			// Kept in a field so the Session setter and ViewDidUnload can reach the same source
			// the table uses.
			m_messageTableViewSource = new TableViewSource(this);
			messageTableView.Source = m_messageTableViewSource;

			// The tapped button becomes the sender, which HandleClickedReply passes into the
			// DriverMessageData.
			btnSendReply.TouchUpInside += (a, c) =>
			{
				HandleClickedReply(a, c);
			};
        }

    
		private void OnDoneClicked(object sender, EventArgs e)
		{
			DismissPopOverOrModalView();
		}

    
		public override void ViewDidAppear(bool animated)
		{
			var session = AppDelegateCommon.SharedInstance.Session;
			if (session != null)
			{
				// With no session, nothing is marked as read.
				session.DriverMessages.SetAllMessageCompletedReading();
			}
		}

	    private void HandleClickedReply(object sender, EventArgs e)
	    {
		    var session = AppDelegateCommon.SharedInstance.Session;
		    if (session != null)
		    {
			    var jobSite = session.JobSite;
			    if (jobSite != null)
			    {
				    // An empty or null customer name falls back to the first address line; for
				    // example, CustName "" with CustAddress1 "12 High St" gives "12 High St".
				    var siteOrConsigneeName = !string.IsNullOrEmpty(jobSite.CustName) ? jobSite.CustName : jobSite.CustAddress1;
				    var parentJobInfoValueString = new TodaysJobList().GetJobInfoValueString(session, jobSite.JobSiteGroup);
				    // The message is stamped with UTC time, not local time.
				    var driverMessageData = new DriverMessageData(sender, jobSite.JobSiteGroup, parentJobInfoValueString, siteOrConsigneeName, DateTime.UtcNow, null);
					var draftReplyController = new DraftReplyController();
		        	draftReplyController.DriverMessage = driverMessageData;
				
				    // Wrapping the draft in a navigation controller gives it a navigation bar
				    // inside the popover.
				    var navController = new UINavigationController(draftReplyController);
            
				    var popup = new UIPopoverController(navController);
				    popup.PopoverContentSize = new CGSize(400, 272);
            
				    // When the draft controller runs its custom action, the popover closes and
				    // true is handed back to it.
				    draftReplyController.CustomAction = (controller) =>
				    {
					    popup.DismissPopover(true);
					    return true;
				    };

				    // Bounds are in the button's own coordinates, which is what PresentFromRect
				    // expects when the button itself is passed as the view.
				    var buttonRect = btnSendReply.Bounds;

				    popup.PresentFromRect(buttonRect, btnSendReply, UIPopoverArrowDirection.Right, true);
			    }
		    }
	    }

		/// <summary>
		/// Disposes the popover if one is held, then dismisses this controller's modal
		/// presentation.
		/// </summary>
		private void DismissPopOverOrModalView()
		{
			if (m_popOver != null)
			{
				m_popOver.Dispose();
			}
			DismissModalViewController(true);
		}

		public event System.EventHandler Done;

		/// <summary>
		/// Disposes each outlet passed in and skips null entries, so an outlet that was never
		/// connected causes no error.
		/// </summary>
		static void DisposeOutlets(params NSObject[] outlets)
		{
			foreach (var outlet in outlets)
			{
				if (outlet != null)
					outlet.Dispose();
			}
		}

		/// <summary>
		/// Write-only. It forwards the session to the table source and is dropped if the view has
		/// not loaded yet.
		/// </summary>
		public Session Session
		{
			set
			{
				if (m_messageTableViewSource!=null)
				{
					m_messageTableViewSource.Session = value;
				}
			}
		}
		/// <summary>
		/// Detaches the message handlers from the session's DriverMessages and clears the table
		/// source's session.
		/// </summary>
		public override void ViewDidUnload()
		{
            base.ViewDidUnload();
			var session = AppDelegateCommon.SharedInstance.Session;
			if (session != null)
			{
				session.DriverMessages.ItemPropertyUpdated -= HandleMessageItemPropertyUpdated;
				session.DriverMessages.CollectionUpdated -= HandleMessageCollectionUpdated;

				if (session.DriverMessages != null)
				{
					session.DriverMessages.CollectionUpdated -= HandleMessageCollectionUpdated;
					session.DriverMessages.ItemPropertyUpdated -= HandleMessageItemPropertyUpdated;
				}
			}
			if (m_messageTableViewSource != null)
			{
				m_messageTableViewSource.Session = null;
			}
		}

	    private void HandleMessageItemPropertyUpdated(object sender, ItemPropertyUpdatedEventArgs e)
	    {
		    // The refresh touches UIKit views, so it is marshalled to the main thread.
		    InvokeOnMainThread(this.UpdateList);
	    }

	    private void HandleMessageCollectionUpdated(object sender, CollectionUpdatedArgs e)
	    {
		    InvokeOnMainThread(this.UpdateList);
	    }

		private void UpdateList()
		{
			var session = AppDelegateCommon.SharedInstance.Session;
			if (session == null)
			{
				return;
			}
            // The reply button shows only when at least one message exists.
            if (session.DriverMessages.Count == 0)
            {
                btnSendReply.Hidden = true;
            }
            else
            {
                btnSendReply.Hidden = false;
            }
			ShowLastMessage();
		}

		private void ShowLastMessage()
		{
			var session = AppDelegateCommon.SharedInstance.Session;
			if (messageTableView != null && session!=null)
			{
				// The last row is Count - 1. With 3 messages this scrolls to row 2; with none the
				// index is -1 and no scroll happens.
				var replyedCount = session.DriverMessages.Count-1;
				if (replyedCount>=0)
				{
					var replyIndex = NSIndexPath.FromRowSection(replyedCount, 0);
					// Scrolls without animation, so the newest message sits at the top of the
					// table.
					this.messageTableView.ScrollToRow(replyIndex, UITableViewScrollPosition.Top, false);
				}
			}
		}
	}
}
