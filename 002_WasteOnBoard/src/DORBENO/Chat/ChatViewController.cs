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
        public Session Session { private get; set; }

        /// <summary>
        /// Property changes may arrive off the UI thread; the unread state is updated on the main
        /// thread.
        /// </summary>
        void HandleMessageItemPropertyUpdated(object sender, ItemPropertyUpdatedEventArgs e)
        {
            BeginInvokeOnMainThread(() =>
            {
                UpdateUnRead();
            });

        }

        /// <summary>
        /// Only Add is handled; removals and resets leave the list as it is.
        /// </summary>
        void HandleMessageCollectionUpdated(object sender, CollectionUpdatedArgs e)
        {
            switch (e.Type)
            {
                case CollectionUpdateType.Inserted:
                    // The list is refreshed on the main thread, then the messages are written to
                    // the database on the background task.
                    Task.Run (() => {

                    // InvokeOnMainThread waits for the UI update, so the database write runs only
                    // after the list and scroll are done.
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
        public override void ViewDidDisappear(bool animated)
        {
            base.ViewDidDisappear(animated);
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        public override void ViewDidLayoutSubviews()
        {
            base.ViewDidLayoutSubviews();
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);

            // Scrolls to the newest message each time the screen appears.
            ShowLastMessage();
        }

        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);
        }

        void SendMessageToBackend()
        {
           
        }

        

        void UpdateList()
        {
          
        }

        void ShowLastMessage()
        {
           
        }

        void UpdateUnRead()
        {
           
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
        /// Disposes each connected outlet and nulls it.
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
