using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.DORBENO.Container
{
    /// <summary>
    /// Container exchange detail view completed
    /// </summary>
    [Register("ContainerExchangeCompletedCell")]
    public class ContainerExchangeCompletedCell : UITableViewCell, ICardItem
    {
        public static readonly NSString Key = new NSString("ContainerExchangeCompletedCell");
        public static readonly UINib Nib;

        static ContainerExchangeCompletedCell()
        {
            Nib = UINib.FromName("ContainerExchangeCompletedCell", NSBundle.MainBundle);
        }

        protected ContainerExchangeCompletedCell(IntPtr handle)
            : base(handle)
        {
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

        public ContainerExchange Exchange { set; get; }

        public void UpdateView()
        {
            if (Exchange != null && Exchange.EndTime.HasValue)
            {
                txtContainerSetup.Text = Exchange.SetUpContainer;
                txtContainerDeposited.Text = Exchange.DepositedContainer;
            }
            else
            {
                System.Diagnostics.Debug.Assert(false);
            }
        }

        [Outlet]
        UITextField txtContainerDeposited { get; set; }

        [Outlet]
        UITextField txtContainerSetup { get; set; }

                    [System.Runtime.CompilerServices.CompilerGenerated]
            [System.Diagnostics.DebuggerHidden]
            [GeneratedCode("Xamarin.Designer", "3.0.0.0")]
            void ReleaseDesignerOutlets()
            {
            }
    }
}
