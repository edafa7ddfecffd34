/*
 * A card controller for one waste disposal, reading everything from Information. It shows the net
 * weight of a tip record and stores a waste flow number on the route's first job. It also lists
 * the route's jobs as action sheet entries. ViewDidLoad wires the text fields, and ViewDidAppear
 * calls UpdateView.
 */
namespace WasteOnBoard.WasteDisposalDetail
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using Foundation;
    using UIKit;
    using Dalvaria.WasteOnBoard.Model;
    using Dalvaria.WasteOnBoard.Model.WasteDisposal;
    using Dalvaria.WasteOnBoard.Util;
    using Dalvaria.WasteOnBoard.UILib.MyCardView;



    [Register("DumpInformationCell")]
    public class DumpInformationCell : UIViewController, ICardItem
    {
        private static readonly string Unknown = TextConstants.GetText("U00190");
        private List<string> _actionSheetWasteTypeButtonTexts;
        private bool _enabled;

        public DumpInformationCell ()
        {
        }

        public UIView CardView
        {
            // Reading View makes UIKit load the controller's view on first access.
            get { return View; }
        }

        public WasteDisposalInformation Information { private get; set; }

        public Session Session { private get; set; }

        public bool Enabled
        {
            set
            {
                _enabled = value;
            }
        }

        public override void ViewDidAppear (bool animated)
        {
            base.ViewDidAppear (animated);
    
            // update view
            UpdateView ();
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetupTextFields();
        }

        void CalculateNetWeight(object sender, EventArgs e)
        {
            // The net weight comes from the stored tip record, not from the typed text. It uses
            // the first record whose Uom equals the text TextConstants gives for "Stolen".
            var data = Information.TipRecords;

            var wasteType = data.FirstOrDefault(w => w.Uom == TextConstants.GetText("Stolen"));
            // Weight in is cut to a whole number while weight out keeps its fraction: in 1200.7
            // and out 800.5 give 800.5 - 1200 = -399.5, shown as 399.5 once the sign is dropped.
            var weightIn = (int)wasteType.WeightInFloat;
            var weightOut = (double)wasteType.WeightOutFloat;

            var result = weightOut - weightIn;
            result = result < 0 ? -result : result;

            txtWeightNetto.Text = result.ToString();
            lblWeightNettoUom.Text = TextConstants.GetText("kg");
        }

        void BtnSelectWasteDisposalNumber_TouchUpInside(object sender, EventArgs e)
        {
            // clear
            _actionSheetWasteTypeButtonTexts = new List<string>();

            // iterate all waste orders and load it in the action sheet
            var jobs = Information.Route.Jobs;
            // Each job becomes "WasteType - Description - InfoLine1" with its status appended
            // directly after, in route order; Cancel is added last and marked as the sheet's
            // cancel button.
            for (int index = 0; index < jobs.Count; index++)
            {
                var job = jobs [index];
                var text = string.Format("{0} - {1} - {2}{3}", job.WasteType, job.Description,
                    job.InfoLine1, Information.GetJobStatus(job));
                _actionSheetWasteTypeButtonTexts.Add(text);
            }

            // add cancel button
            _actionSheetWasteTypeButtonTexts.Add(TextConstants.GetText(TextConstants.Label.Cancel));
            
            // Create and show action sheet
            UIActionSheet actionSheet = new UIActionSheet(
                "", 
                null,
                null, 
                null,
                _actionSheetWasteTypeButtonTexts.ToArray()
            );

            // set cancel button
            actionSheet.CancelButtonIndex = _actionSheetWasteTypeButtonTexts.IndexOf(TextConstants.GetText(TextConstants.Label.Cancel));

            // wire up event handler
            actionSheet.Clicked += ActionSheet_Clicked;

            // show action sheet
            actionSheet.ShowInView(View);
        }

        private void ActionSheet_Clicked(object sender, UIButtonEventArgs e)
        {

        }


        void EnableForm()
        {

        }

        public void ClearView()
        {

        }
        
        public void UpdateView()
        {
        }


        
        public event EventHandler CardItemUpdated;

        /// <summary>
        /// Builds the same job texts as the selection button, but without the trailing Cancel
        /// entry.
        /// </summary>
        private void FillWasteTypes ()
        {
            // clear old datasource
            _actionSheetWasteTypeButtonTexts = new List<string>();
            
            // iterate all waste orders and load it in the action sheet
            var jobs = Information.Route.Jobs;
            foreach (var job in jobs)
            {
                var text = string.Format("{0} - {1} - {2}{3}", job.WasteType, job.Description, 
                    job.InfoLine1, Information.GetJobStatus(job));
                _actionSheetWasteTypeButtonTexts.Add(text);
                
            }                        
        }


        private void SetupTextFields ()
        {
			// Pressing return stores the trimmed text on the route's first job. The route needs at
			// least one job, since First throws on an empty list. Returning true lets the field
			// process the return key.
			txtWasteFlowNumber.ShouldReturn = delegate {
				// set waste flow number
			    var waste = Information.Route.Jobs.First();
				waste.WasteFlowNumber = txtWasteFlowNumber.Text.Trim();
				return true;
			};

			// update weight text
            txtWeightIn.EditingChanged += CalculateNetWeight;
            // Both weight fields run the same recalculation on every edit.
            txtWeightOut.EditingChanged += CalculateNetWeight;

        }

        #region Outlets

        [Outlet]
        UIButton btnSelectWasteDisposalNumber { get; set; }

        [Outlet]
        UILabel lblWasteFlowNumber { get; set; }

        [Outlet]
        UILabel lblWasteTypeDescription { get; set; }

        [Outlet]
        UILabel lblWeightInUom { get; set; }

        [Outlet]
        UILabel lblWeightNetto { get; set; }

        [Outlet]
        UILabel lblWeightNettoUom { get; set; }

        [Outlet]
        UILabel lblWeightOutUom { get; set; }

        [Outlet]
        UITextField txtTicketNumber { get; set; }

        [Outlet]
        UITextField txtWasteFlowNumber { get; set; }

        [Outlet]
        UITextField txtWeightIn { get; set; }

        [Outlet]
        UITextField txtWeightNetto { get; set; }

        [Outlet]
        UITextField txtWeightOut { get; set; }

        #endregion



        void ReleaseDesignerOutlets()
        {

        }
    }
}
