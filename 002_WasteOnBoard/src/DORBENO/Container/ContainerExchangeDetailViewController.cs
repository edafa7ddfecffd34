using System.CodeDom.Compiler;
using Foundation;
using Dalvaria.WasteOnBoard.Model.Config;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using WasteOnBoard.Helper;
using WasteOnBoard.UIViewControllers;

namespace WasteOnBoard.DORBENO.Container
{
    public class ContainerExchangeDetailViewController : UICardsDetailViewController
    {
        public ContainerExchangeDetailViewController(Session session)
        {
            Session = session;

            KocAgentMessager.Instance.Register<Route>(this, OnRouteChange);
        }

        public Session Session { get; private set; }

        ContainerExchange _exchange;
        public ContainerExchange Exchange
        {
            set
            {
                _exchange = value;
                UpdateScreen();
            }
        }

        public override void ViewDidAppear(bool animated)
        {
            View.LayoutSubviews();
            base.ViewDidAppear(animated);
        }

        public void UpdateView()
        {
            UpdateScreen();
        }

        /// <summary>
        /// Rebuilds on the main thread because it can be triggered from messenger callbacks on
        /// other threads.
        /// </summary>
        private void UpdateScreen()
        {
            InvokeOnMainThread(
                () =>
                    {
                        // Cards are cleared before reload, so the table is emptied on every
                        // refresh, including the CSP path.
                        RebuildView(new UIView[0]);
                        var placements =
                            Session.GetContainerExchanges(item => item.Status == ContainerRegistrationHeader.VesselStatus.OffBoard);

                        if (Session.Configuration.ContainerExchange == ContainerExchangeMethod.RouteOnly)
                        {
                            View.LayoutSubviews();
                            return;
                        }

                        View.LayoutSubviews();
                    });
        }


        /// <summary>
        /// The route argument is ignored; the exchange is chosen from the session alone.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void OnRouteChange(Route r)
        {
            // Reset first so zero or several exchanges leave no exchange selected; only exactly
            // one becomes current.
            _exchange = null;
            var placements = Session.GetContainerExchanges();
            if (placements.Count == 1)
            {
                _exchange = placements[0];
            }

            UpdateScreen();
       }
    }
}
