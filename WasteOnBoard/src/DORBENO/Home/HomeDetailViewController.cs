/*
 * A home detail screen that shows a single shift info card. It keeps Session current from Session
 * messages and broadcasts the session after logging off.
 */
using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.DORBENO.Home.Cards;
using WasteOnBoard.UIViewControllers;
using WasteOnBoard.Helper;

namespace WasteOnBoard.DORBENO.Home
{
    public class HomeDetailViewController : UICardsDetailViewController
    {
        public Session Session { get; set; }

        public HomeDetailViewController(Session session)
        {
            Session = session;

            // Any Session message replaces Session, including the one btnLogout_TouchUpInside
            // sends.
            KocAgentMessager.Instance.Register<Session>(this, session => this.Session = session);
        }

        public void UpdateView()
        {
            InvokeOnMainThread(
                () =>
                {
                    // Takes the nib's first top-level object. The as cast yields null if that
                    // object is not a ShiftInfoCard.
                    var card = ShiftInfoCard.Nib.Instantiate(null, null)[0] as ShiftInfoCard;
                    RebuildView(new UIView[] { card });
                });          
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
        }

        void btnLogout_TouchUpInside(object sender, EventArgs e)
        {
            Session.LogOff(false, false);
            // Sent after LogOff, so listeners, this controller included, receive the logged-off
            // session.
            KocAgentMessager.Instance.Send(Session);
        }
    }
}
