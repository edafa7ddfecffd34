/*
 * Lets the driver pick an extra service's bin type and count. The types come from the session's
 * BinTypes for the selected job. Save and Cancel only raise events, which the owner handles. The
 * model's setters store the chosen rows in static fields shared by every instance, and
 * SelectedBinCount reads the last value stored.
 */
using System;
using System.Collections.Generic;

using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.JobDetail
{
	public partial class ExtraServiceViewController : UIViewController
	{
		private const string ViewName = "ExtraServiceView";
		private ExtraServicePickerModel m_extraServicePickerModel;

		public ExtraServiceViewController () : base ("ExtraServiceViewController", null)
		{
		}

		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();
		}

		#region View lifecycle

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			// The picker offers the session's bin types for the selected job.
			m_extraServicePickerModel = new ExtraServicePickerModel (AppDelegateCommon.SharedInstance.Session.BinTypes, AppDelegateCommon.SharedInstance.Session.SelectedJob);
			picker.ShowSelectionIndicator = true;
			picker.Model = m_extraServicePickerModel;
            btnCancel.Clicked += (object a, EventArgs c) => {
                if (Cancel != null)
                    Cancel (this, EventArgs.Empty);
            };
            btnSave.Clicked += (object a, EventArgs c) => {
                if (Save != null)
                    Save (this, EventArgs.Empty);
            };
		}

		public override void ViewDidUnload ()
		{
			base.ViewDidUnload ();
			
			ReleaseDesignerOutlets ();
		}

		#endregion

		public event EventHandler Save;
        public event EventHandler Cancel;

        /// <summary>
        /// Static, so a later screen reads the value set by an earlier one.
        /// </summary>
        private static int _lastSelectedBinCount = 0;

        public int SelectedBinCount
        {
            get { return _lastSelectedBinCount; }
        }

        private static int _lastSelectedBinType = 0;

        public class ExtraServicePickerModel : UIPickerViewModel
        {
            public enum Columns
            {
                BinType,
                BinCount,
                ColumnCount,
            }

            private List<string>[] m_items;
			private nint[] m_selectedRow;
			private int[] m_compWidth;

            public ExtraServicePickerModel (List<Code> extraBinTypes, Job job)
            {
				// One list of rows per column; ColumnCount sizes all three arrays.
				m_items = new List<string>[(int) Columns.ColumnCount];
				// The count column offers only "1".
				m_items [(int) Columns.BinCount] = new List<string>(new string[] {"1"});
				// Row 0 is a prompt, so type row n is the bin type at index n-1. For example, row
				// 2 is the second bin type.
				m_items [(int) Columns.BinType] = new List<string>(new string[] {"Select Bin Type"});
				foreach (var bintype in extraBinTypes)
					m_items [(int) Columns.BinType].Add (bintype.Description);
				m_selectedRow = new nint[(int) Columns.ColumnCount];
				m_compWidth = new int[(int) Columns.ColumnCount];
            }

            /// <summary>
            /// Stores the row in the model and in the shared static field.
            /// </summary>
            public int SelectedBinType { set { m_selectedRow[(int) Columns.BinType] = value; _lastSelectedBinType = value; } }

            public int SelectedBinCount { set { m_selectedRow[(int) Columns.BinCount] = value; _lastSelectedBinCount = value; } }

			public override void Selected (UIPickerView picker, nint row, nint component)
			{
			}
        }
    }
}
