using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.VIRForm;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using WasteOnBoard.Helper;
using WasteOnBoard.JobDetail;

namespace WasteOnBoard.DORBENO.VIR
{
    [Register("VirSignatureCell")]
    public class VirSignatureCell : UITableViewCell, ICardItem
    {
        public static readonly NSString Key = new NSString("VirSignatureCell");
        public static readonly UINib Nib;

        static VirSignatureCell()
        {
            Nib = UINib.FromName("VirSignatureCell", NSBundle.MainBundle);
        }

        protected VirSignatureCell(IntPtr handle)
            : base(handle)
        {
        }

        public event EventHandler CardItemUpdated
        {
            add { }
            remove { }
        }

        SignatureVir _signatureVir;

        public UIView CardView
        {
            get { return this; }
        }


        public void UpdateView()
        {
            _signatureVir = CurrentSession.Job.SignatureVir;


            if (_signatureVir != null && _signatureVir.Signatures.Count>0)
            {
                signature.SignedPoints = _signatureVir.Signatures[0].SignedPoints;
                signature.Lines = _signatureVir.Bitmaps[0].Lines;                
                lblPrintName.Text = _signatureVir.Signatures[0].PrintName;
                btnSign.TouchUpInside += OpenSignature;
            }
        }

        private void OpenSignature(object sender, EventArgs e)
        {
            signature.SignedPoints = _signatureVir.Signatures[0].SignedPoints;
            signature.Lines = _signatureVir.Bitmaps[0].Lines;

            var controller = new SignatureViewController(_signatureVir.Signatures[0]);
            controller.SaveEvent += (s1,e1) =>
                {
                    _signatureVir = CurrentSession.Job.SignatureVir;

                    signature.SignedPoints = _signatureVir.Signatures[0].SignedPoints;
                    signature.Lines = _signatureVir.Bitmaps[0].Lines;                
                    lblPrintName.Text = _signatureVir.Signatures[0].PrintName;                
                    CurrentSession.SendAsync(_signatureVir);
                };

            NavHelper.PresentingVC.PresentViewController(controller, true, null);


        }

        [Outlet]
        UIButton btnSign { get; set; }

        [Outlet]
        UILabel lblPrintName { get; set; }

        [Outlet]
        DrawingView signature { get; set; }

                    [System.Runtime.CompilerServices.CompilerGenerated]
            [System.Diagnostics.DebuggerHidden]
            [GeneratedCode("Xamarin.Designer", "3.0.0.0")]
            void ReleaseDesignerOutlets()
            {
                if (signature != null) {
                    signature.Dispose ();
                    signature = null;
                }
            }
    }
}
