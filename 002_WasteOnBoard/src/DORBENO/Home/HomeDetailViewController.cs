using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.DORBENO.Home.Cards;
using WasteOnBoard.UIViewControllers;

namespace WasteOnBoard.DORBENO.Home
{
    /// <summary>
    /// Detail screen showing a single home card built from the current session; replaced whenever a
    /// new Session is messaged.
    /// </summary>
    public class HomeDetailViewController : UICardsDetailViewController
    {
        public HomeDetailViewController(Session session)
        {
            Session = session;

            // Keeps Session in step with sessions sent through the messenger, so later UpdateView
            // calls build cards from the latest one.
            KocAgentMessager.Instance.Register<Session>(this, sesin => this.Session = sesin);
        }

        public void UpdateView()
        {
            InvokeOnMainThread(
                () =>
                {
                    // The card list is cleared and rebuilt with one card each time, so repeated
                    // calls never stack duplicate cards.
                    var sourceType = new HomeCardSource(this, ShiftInfoCard.Nib.Instantiate(null, null)[0] as ShiftInfoCard, Session);
                    Cards.Clear();     
                    Cards.Add(sourceType);
                    this.DetailTableView.ReloadData();
                });          
        }

        public override void ViewDidAppear(bool animated)
        {
            DetailTableView.ReloadData();
            base.ViewDidAppear(animated);
        }

        void btnLogout_TouchUpInside(object sender, EventArgs e)
        {
            KocAgentMessager.Instance.Send(Session.Logout());
        }
    }
}
