using CoreGraphics;
using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using WasteOnBoard.DORBENO.Viewmodels;

namespace WasteOnBoard.DORBENO.JobDetail.Instruction
{
    [Register("SingleInstructionCell")]
    public class SingleInstructionCell : UITableViewCell, ICardItem
    {
        private InstructionViewModel _vm;
        public static readonly NSString Key = new NSString("SingleInstructionCell");
        public static readonly UINib Nib;

        [Outlet]
        UILabel lblTitle { get; set; }

        [Outlet]
        UIImageView imgInstuction { get; set; }

        [Outlet]
        UILabel lblInstruction { get; set; }

        [Outlet]
        UILabel lblMore { get; set; }

        [Outlet]
        UIView overLayView { get; set; }

        [Outlet]
        UIButton btnSpeech { get; set; }

        static SingleInstructionCell()
        {
            Nib = UINib.FromName("SingleInstructionCell", NSBundle.MainBundle);
        }

        protected SingleInstructionCell(IntPtr handle)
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

        private void SpeechHandler(object sender, EventArgs eventArgs)
        {
            if (btnSpeech == null) return;
            Speech.InstructionSpeaker.Instance.ReadInstruction(_vm);
        }

        private void UpdateView()
        {
            if (_vm.ImageData != null)
                imgInstuction.Image = UIImage.LoadFromData(NSData.FromArray(_vm.ImageData));
            else
                imgInstuction.Hidden = true;

            if (_vm.ShowSpeechControls)
            {
                var tapRecognizer = new UITapGestureRecognizer();
                tapRecognizer.AddTarget(new Action(() =>
                                                       {
                                                           ResizeCell();
                                                           _vm.UserSetExpandedState = true;
                                                       }));
                btnSpeech.TouchUpInside += SpeechHandler;
                btnSpeech.AddTarget(((x, y) => ResizeCell()), UIControlEvent.TouchUpInside);
                btnSpeech.AddGestureRecognizer(tapRecognizer);
            }

            Action<int> onClick = (i =>
                                       {
                                           if (i == 1)
                                           {
                                               _vm.Inline = false;
                                               _vm.UserSetExpandedState = true;
                                           }
                                           ResizeCell();
                                       });
            UIImage image = UIImage.FromBundle("Speaker");
            btnSpeech.SetImage(image, UIControlState.Normal);
            btnSpeech.SetImage(image, UIControlState.Selected);
            var tapRecognizer2 = new UITapGestureRecognizer();
            tapRecognizer2.AddTarget(() => onClick(1));
            lblInstruction.AddGestureRecognizer(tapRecognizer2);
            lblTitle.Layer.CornerRadius = 5;
            lblInstruction.Lines = _vm.LineCountBefore;
            lblTitle.TextColor = _vm.Inline ? UIColor.Black : UIColor.White;
            lblTitle.ContentMode = UIViewContentMode.ScaleToFill;
            lblTitle.BackgroundColor = _vm.InstructionTitleBackgroundColor;
            lblTitle.Text = _vm.Title;


            if (_vm.Inline)
                lblInstruction.Hidden = !_vm.ShowExpanded;
            else
                overLayView.Hidden = true;

            if (_vm.LineCountBefore >= 2 && (_vm.ShowExpanded || _vm.Inline))
                onClick(0);
            else
            {
                lblMore.Hidden = true;
                btnSpeech.Hidden = true;
            }
            lblInstruction.Text = _vm.InstructionText;
        }

        private void ResizeCell()
        {
            if (_vm.Inline == false)
                lblInstruction.Hidden = false;
            _vm.ShowExpanded = !_vm.ShowExpanded;

            if (_vm.ShowExpanded)
            {
                lblInstruction.ContentMode = UIViewContentMode.ScaleToFill;
                lblMore.Hidden = true;
                lblInstruction.Lines = _vm.LineCountAfter;
                btnSpeech.Hidden = false;
                lblInstruction.Hidden = false;
                lblInstruction.TextColor = _vm.Inline ? UIColor.LightGray : UIColor.Black;
            }
            else
            {
                lblInstruction.Lines = _vm.LineCountBefore;
                lblInstruction.ContentMode = UIViewContentMode.Top;
                if (_vm.HasMore)
                {
                    lblMore.Hidden = false;
                    btnSpeech.Hidden = false;
                    btnSpeech.SetImage(UIImage.FromBundle("show"), UIControlState.Normal);
                }
                else
                {
                    lblMore.Hidden = true;
                    btnSpeech.Hidden = true;
                }
            }
            this.UpdateCardItem();
        }


                    [System.Runtime.CompilerServices.CompilerGenerated]
            [System.Diagnostics.DebuggerHidden]
            [GeneratedCode("Xamarin.Designer", "3.0.0.0")]
            void ReleaseDesignerOutlets()
            {
            }
    }
}
