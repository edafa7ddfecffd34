using System;
using System.CodeDom.Compiler;
using System.Linq;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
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

        static Session CurrentSession
        {
            get { return AppDelegateCommon.SharedInstance.Session; }
        }

        /// <summary>
        /// The signature item of the session's vehicle inspection report, if it has one.
        /// </summary>
        static SignatureVir SessionSignatureVir
        {
            get { return CurrentSession.VirReport == null ? null : CurrentSession.VirReport.OfType<SignatureVir>().FirstOrDefault(); }
        }

        public UIView CardView
        {
            get { return this; }
        }


        public void UpdateView()
        {
            _signatureVir = SessionSignatureVir;


            if (_signatureVir != null && _signatureVir.Signature != null)
            {
                signature.ClearLines();
                signature.GetLinesData(_signatureVir.Signature.Lines);                
                lblPrintName.Text = _signatureVir.DriverName;
                btnSign.TouchUpInside += OpenSignature;
            }
        }

        private void OpenSignature(object sender, EventArgs e)
        {
            signature.ClearLines();
            signature.GetLinesData(_signatureVir.Signature.Lines);

            var controller = new SignatureViewController { PrintName = _signatureVir.DriverName };
            controller.Saved += (s1,e1) =>
                {
                    _signatureVir = SessionSignatureVir;

                    signature.ClearLines();
                    signature.GetLinesData(_signatureVir.Signature.Lines);                
                    lblPrintName.Text = _signatureVir.DriverName;                
                    CurrentSession.ReportVIR(CurrentSession.VirReport.ToList(), DateTime.Now, DateTime.Now, CurrentSession.VirReport.OdoMeter ?? 0);
                };

            AppDelegateCommon.SharedInstance.ShowAlert(controller);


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
