/*
 * Shows the session's driver messages in a table, with a text field and a button that send a new
 * one. While the screen is visible it listens to the message collection: each insert reloads the
 * table, scrolls to the top and saves the session in the background, and any item change marks the
 * messages read. ViewDidAppear subscribes and refreshes; ViewDidDisappear clears the visible flag
 * and unsubscribes, so messages that arrive afterwards stay unread. Every member reaches the
 * session through the Session property, which falls back to the app's shared session while none is
 * set.
 */
using System;
using System.Collections.Specialized;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.DataAccess;
using WasteOnBoard.UIViewControllers;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using System.Threading.Tasks;

namespace WasteOnBoard.DORBENO.Chat
{
    [Register("ChatViewController")]
    public class ChatViewController : SingleCardViewController
    {
        public ChatViewController() : base("ChatViewController")
        {
        }

        #region HELPER
        /// <summary>
        /// The app's session when none was given.
        /// </summary>
        public Session Session { private get { return _session ?? AppDelegateCommon.SharedInstance.Session; } set { _session = value; } }

        /// <summary>
        /// Stays null until Session is set. The getter falls back on every read, so a session
        /// replaced on the app delegate is picked up the next time it is read.
        /// </summary>
        Session _session;

        /// <summary>
        /// Posted asynchronously to the main thread, so the unread update runs there whichever
        /// thread raised the change.
        /// </summary>
        void HandleMessageItemPropertyUpdated(object sender, ItemPropertyUpdatedEventArgs e)
        {
            BeginInvokeOnMainThread(() =>
            {
                UpdateUnRead();
            });

        }

        /// <summary>
        /// Only inserts are handled; any other update type falls through the switch and does
        /// nothing.
        /// </summary>
        void HandleMessageCollectionUpdated(object sender, CollectionUpdatedArgs e)
        {
            switch (e.Type)
            {
                case CollectionUpdateType.Inserted:
                    // On a pool thread: InvokeOnMainThread waits until the table is refreshed and
                    // scrolled, and only after that is the session saved, off the UI thread.
                    Task.Run (() => {

                    InvokeOnMainThread(() =>
                    {
                        UpdateList();
                        ShowLastMessage();
                    });

                        SessionManager.Instance.SaveSession(Session);
                    });

                    break;
            }
        }
        #endregion

        #region EVENT HANDLER
        /// <summary>
        /// Messages arriving while the chat is away stay unread; its handlers let go of the session.
        /// </summary>
        public override void ViewDidDisappear(bool animated)
        {
            base.ViewDidDisappear(animated);
            // Cleared first, so an UpdateUnRead still queued on the main thread finds the screen
            // hidden and leaves the messages unread.
            _visible = false;
            Session.DriverMessages.CollectionUpdated -= HandleMessageCollectionUpdated;
            Session.DriverMessages.ItemPropertyUpdated -= HandleMessageItemPropertyUpdated;
        }

        /// <summary>
        /// The conversation, newest first, and the field and button that send a new message.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            tvChat.Source = new ChatTableSource(Session);
            btnSend.TouchUpInside += (sender, e) => SendMessageToBackend();
            // The return key sends the message just as the button does.
            txtNewMessage.ShouldReturn = field =>
            {
                SendMessageToBackend();
                return true;
            };
        }

        public override void ViewDidLayoutSubviews()
        {
            base.ViewDidLayoutSubviews();
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);

            // Set before the refresh below, so the UpdateUnRead inside UpdateList marks the
            // messages read at once.
            _visible = true;
            // Each handler is removed before it is added, so appearing twice without a disappear
            // in between keeps a single subscription; removing a handler that is not attached does
            // nothing.
            Session.DriverMessages.CollectionUpdated -= HandleMessageCollectionUpdated;
            Session.DriverMessages.CollectionUpdated += HandleMessageCollectionUpdated;
            Session.DriverMessages.ItemPropertyUpdated -= HandleMessageItemPropertyUpdated;
            Session.DriverMessages.ItemPropertyUpdated += HandleMessageItemPropertyUpdated;
            UpdateList();
            ShowLastMessage();
        }

        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);
        }

        /// <summary>
        /// The driver's text goes to the dispatcher as a custom message (the session leaves out an
        /// empty one) and the field is emptied for the next.
        /// </summary>
        void SendMessageToBackend()
        {
            Session.SendDriverMessageToDispatcher(true, null, txtNewMessage.Text);
            txtNewMessage.Text = "";
        }

        /// <summary>
        /// True from ViewDidAppear until ViewDidDisappear; UpdateUnRead reads it.
        /// </summary>
        bool _visible;

        void UpdateList()
        {
            tvChat.ReloadData();
            UpdateUnRead();
        }

        /// <summary>
        /// The newest message stands first.
        /// </summary>
        void ShowLastMessage()
        {
            // Row 0 of section 0 exists only when there is at least one message, and UIKit does
            // not allow scrolling to a row that is not there.
            if (Session.DriverMessages.Count > 0)
                tvChat.ScrollToRow(NSIndexPath.FromRowSection(0, 0), UITableViewScrollPosition.Top, false);
        }

        /// <summary>
        /// What the chat shows while it is on the screen has been read.
        /// </summary>
        void UpdateUnRead()
        {
            // Returns early when the screen is hidden or nothing is unread. Example: 3 unread
            // while visible marks all of them read, then calls Session.UpdateUnreadMessage.
            if (!_visible || Session.DriverMessages.AmountOfUnreadMessage == 0)
                return;
            Session.DriverMessages.SetAllMessageCompletedReading();
            Session.UpdateUnreadMessage();
        }

        #endregion

        [Outlet]
        UIButton btnSend { get; set; }

        [Outlet]
        UIView ChatControlView { get; set; }

        [Outlet]
        UIImageView imgToolbarChat { get; set; }

        [Outlet]
        UITableView tvChat { get; set; }

        [Outlet]
        UITextField txtNewMessage { get; set; }

        /// <summary>
        /// Disposes each outlet that is set and nulls it.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (btnSend != null) {
                btnSend.Dispose();
                btnSend = null;
            }

            if (ChatControlView != null) {
                ChatControlView.Dispose();
                ChatControlView = null;
            }

            if (imgToolbarChat != null) {
                imgToolbarChat.Dispose();
                imgToolbarChat = null;
            }

            if (tvChat != null) {
                tvChat.Dispose();
                tvChat = null;
            }

            if (txtNewMessage != null) {
                txtNewMessage.Dispose();
                txtNewMessage = null;
            }
        }
    }
}
