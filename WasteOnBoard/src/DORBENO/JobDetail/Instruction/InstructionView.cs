using System;
using System.CodeDom.Compiler;
using CoreGraphics;
using Foundation;
using UIKit;
using WasteOnBoard.DORBENO.Viewmodels;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.DORBENO.JobDetail.Instruction
{
    [Register("InstructionView")]
    public class InstructionView : UIView, ICardItem
    {
        public InstructionView()
        {
        }

        public InstructionView(CGRect bounds) : base(bounds)
        {
        }

        public InstructionView(IntPtr handle) : base(handle)
        {
        }

        InstructionViewModel instructionViewModel;
        public InstructionViewModel InstructionViewModel
        {
            set
            {
                instructionViewModel = value;
                UpdateView();
            }
        }

        Action onClick = null;
        public Action OnClick
        {
            set
            {
                onClick = value;
            } 
        }

        public void UpdateView()
        {
            var tapRecognizer = new UITapGestureRecognizer(gr =>
            {
                if (onClick != null)
                    onClick();
            });

            AddGestureRecognizer(tapRecognizer);

            if (instructionViewModel != null)
            {
                imgInstruction.Image = instructionViewModel.Image;
                labTitle.Text = instructionViewModel.Title;
                labAuthor.Text = instructionViewModel.Author;
                labContentSmall.Text = instructionViewModel.DescriptionSmall;
            }

            UpdateSize();
        }

        private void UpdateSize()
        {
        }

        public event EventHandler CardItemUpdated;

        public UIView CardView
        {
            get { return this; }
        }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIImageView imgInstruction { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel labAuthor { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel labContentSmall { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel labTitle { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (imgInstruction != null) {
                imgInstruction.Dispose ();
                imgInstruction = null;
            }
            if (labAuthor != null) {
                labAuthor.Dispose ();
                labAuthor = null;
            }
            if (labContentSmall != null) {
                labContentSmall.Dispose ();
                labContentSmall = null;
            }
            if (labTitle != null) {
                labTitle.Dispose ();
                labTitle = null;
            }
        }
    }
}
