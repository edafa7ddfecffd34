/*
 * Shows a session's container exchange as a stack of cards and rebuilds the whole stack whenever
 * the exchange is set, UpdateView is called, a card reports a change, or a Route message arrives.
 * A header card appears when there is an exchange or the configured exchange method is RouteOnly.
 * In RouteOnly mode, or with no exchange, the header is the only card. Otherwise one container
 * card follows: the completed card once EndTime is set, or the editable card while
 * EndRegistrationTime is null. The header and editable cards call UpdateScreen back, so their
 * actions also trigger a full rebuild.
 */
using System.CodeDom.Compiler;
using System.Linq;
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

            // Every Route message runs OnRouteChange on this instance, which picks the exchange
            // again and redraws.
            KocAgentMessager.Instance.Register<Route>(this, OnRouteChange);
        }

        public Session Session { get; private set; }

        ContainerExchange _exchange;
        /// <summary>
        /// Write-only. Each assignment rebuilds the cards at once, even when the value has not
        /// changed.
        /// </summary>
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

        private void UpdateScreen()
        {
            // The view work is queued onto the main thread, so UpdateScreen can be called from the
            // Route message handler or from card callbacks on any thread.
            InvokeOnMainThread(
                () =>
                    {
                        // Cards are cleared before reload, so the table is emptied on every
                        // refresh, including the CSP path; the cards are on the loaded view.
                        View.LayoutSubviews();
                        RebuildView(new UIView[0]);
                        var placements =
                            Session.GetContainerExchanges(item => item.Status == ContainerRegistrationHeader.VesselStatus.OffBoard);
                        var cards = new System.Collections.Generic.List<UIView>();
                        // The header still shows with a null exchange in RouteOnly mode, where it
                        // works from the session's routes instead.
                        if (_exchange != null || Session.Configuration?.ContainerExchange == ContainerExchangeMethod.RouteOnly)
                        {
                            var header = Card<ContainerExchangeDetailHeader>(ContainerExchangeDetailHeader.Nib);
                            header.Session = Session;
                            header.Exchange = _exchange;
                            header.OnExchangeChanged = UpdateScreen;
                            header.UpdateView();
                            cards.Add(header);
                        }

                        // In RouteOnly mode, or with no exchange, the stack stops after the
                        // header. With no exchange outside RouteOnly mode, the list is empty and
                        // the screen stays blank.
                        if (Session.Configuration?.ContainerExchange == ContainerExchangeMethod.RouteOnly || _exchange == null)
                        {
                            RebuildView(cards);
                            View.LayoutSubviews();
                            return;
                        }

                        // The containers of the exchange: typed until the back office took them, shown
                        // once the exchange is done.
                        if (_exchange.EndTime.HasValue)
                        {
                            var completed = Card<ContainerExchangeCompletedCell>(ContainerExchangeCompletedCell.Nib);
                            completed.Exchange = _exchange;
                            completed.UpdateView();
                            cards.Add(completed);
                        }
                        else if (_exchange.EndRegistrationTime == null)
                        {
                            // Reached only while both EndTime and EndRegistrationTime are null. An
                            // exchange with registration ended but no EndTime gets no container
                            // card.
                            var exchange = Card<ContainerExchangeCell>(ContainerExchangeCell.Nib);
                            exchange.Session = Session;
                            exchange.InvokeOnsuccess = true;
                            // A success in the editable card rebuilds this screen, so the card can
                            // then be replaced by the completed card.
                            exchange.OnSuccess = UpdateScreen;
                            exchange.Exchange = _exchange;
                            cards.Add(exchange);
                        }
                        RebuildView(cards);
                        View.LayoutSubviews();
                    });
        }


        /// <summary>
        /// Instantiates the nib with no owner and returns its first top-level object of type T.
        /// First throws if the nib holds none.
        /// </summary>
        static T Card<T>(UINib nib) where T : UIView
        {
            return System.Linq.Enumerable.OfType<T>(nib.Instantiate(null, null)).First();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void OnRouteChange(Route r)
        {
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
