using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.DORBENO.Container
{
    [Register("ContainerExchangeDetailHeader")]
    public class ContainerExchangeDetailHeader : UITableViewCell, ICardItem
    {
        public static readonly NSString Key = new NSString("ContainerExchangeDetailHeader");
        public static readonly UINib Nib;

        ContainerExchange _exchange;
        Session _session;
        Action _onExchangeChanged;

        [Outlet]
        UILabel lblStartTimeTitle { get; set; }

        [Outlet]
        UILabel lblStartTime { get; set; }

        [Outlet]
        UILabel lblEndTimeTitle { get; set; }

        [Outlet]
        UILabel lblEndTime { get; set; }

        [Outlet]
        UIButton btnExchange { get; set; }

        static ContainerExchangeDetailHeader()
        {
            Nib = UINib.FromName("ContainerExchangeDetailHeader", NSBundle.MainBundle);
        }

        protected ContainerExchangeDetailHeader(IntPtr handle)
            : base(handle)
        {

        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            btnExchange.TouchUpInside += ExchangeHandler;
        }

        public UIView CardView
        {
            get { return this; }
        }

        public event EventHandler CardItemUpdated
        {
            add { }
            remove { }
        }

        public Session Session
        {
            get { return _session; }
            set { _session = value; }
        }

        public ContainerExchange Exchange
        {
            set { _exchange = value; }
        }

        public Action OnExchangeChanged
        {
            set { _onExchangeChanged = value; }
        }

        private void ExchangeHandler(object sender, EventArgs e)
        {
            if (_session.Configuration?.ContainerExchange == ContainerExchangeMethod.RouteOnly)
            {
                _onExchangeChanged();
                return;
            }

            if (_exchange == null)
                return;

            switch (_exchange.Status)
            {
                case ContainerRegistrationHeader.VesselStatus.ReadyForReport:
                    new ExchangeContainerController(this, _exchange, ContainerRegistrationHeader.VesselStatus.RemovalOfContainer, _onExchangeChanged);
                    break;
                case ContainerRegistrationHeader.VesselStatus.RemovalCompleted:
                    new ExchangeContainerController(this, _exchange, ContainerRegistrationHeader.VesselStatus.Completed, _onExchangeChanged);
                    break;
                default:
                    System.Diagnostics.Debug.Assert(false);
                    break;
            }
        }

        public void UpdateView()
        {
            string title;

            if (_session.Configuration?.ContainerExchange == ContainerExchangeMethod.RouteOnly)
            {
                title = "SWITCH CLIENT";
                btnExchange.Hidden = !_session.Routes.Exists(r => r.IsEndPoint);
            }
            else
            {
                switch (_exchange.Status)
                {
                    case ContainerRegistrationHeader.VesselStatus.ReadyForReport:
                        title = "EXCHANGE";
                        break;
                    case ContainerRegistrationHeader.VesselStatus.RemovalCompleted:
                        title = "SETUP";
                        break;
                    case ContainerRegistrationHeader.VesselStatus.Completed:
                        title = "EXCHANGED";
                        btnExchange.Enabled = false;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                lblStartTime.Text = _exchange.StartTime.HasValue ? _exchange.StartTime.Value.ToLocalTime().ToString("dd/MM/yyyy HH:mm") : string.Empty;
                lblEndTime.Text = _exchange.EndTime.HasValue ? _exchange.EndTime.Value.ToLocalTime().ToString("dd/MM/yyyy HH:mm") : string.Empty;
                lblStartTimeTitle.Hidden = lblStartTime.Hidden = string.IsNullOrEmpty(lblStartTime.Text);
                lblEndTimeTitle.Hidden = lblEndTime.Hidden = string.IsNullOrEmpty(lblEndTime.Text);
            }

            btnExchange.SetTitle(title, UIControlState.Normal);
            btnExchange.Layer.CornerRadius = 2.0f;
        }

                    [System.Runtime.CompilerServices.CompilerGenerated]
            [System.Diagnostics.DebuggerHidden]
            [GeneratedCode("Xamarin.Designer", "3.0.0.0")]
            void ReleaseDesignerOutlets()
            {
            }
    }
}
