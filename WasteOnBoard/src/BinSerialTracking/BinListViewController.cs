/*
 * Shows the session's bins in two table sections, on board first and off-loaded second, and opens
 * RecordEditorViewController to add or move a bin. A scanned barcode opens the editor for the bin
 * the session knows by that serial number. If no bin has that number, a temporary bin is added and
 * the add editor opens instead. Every editor is pushed onto the navigation controller and reports
 * Saved to HandleEditorSaved, which pops it, rebuilds the bins from the movement history and
 * reloads the table. Session must be set before the view loads, because the scan button, the
 * layout and the table all read it.
 */
using System;
using System.Linq;

using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.BinTracking;

using Dalvaria.WasteOnBoard.Model;
using CoreGraphics;


namespace WasteOnBoard.BinSerialTracking
{
	public partial class BinListViewController : UIViewController
	{
		private static string LogSource = "BinListViewController";

		private const string ViewName = "BinListView";
		private MyZBar.MyZBarCodeScanner m_scanner;
		private volatile bool m_scannerGotResultAlready;
		private BinItem m_editingBin;
		private TableViewDataSource m_dataSource;

		/// <summary>
		/// Reads the controller's Session on every call and keeps no copy, so the rows follow
		/// Session.Bins as it is after the last rebuild.
		/// </summary>
		private class TableViewDataSource : UITableViewSource
		{
			/// <summary>
			/// Section 0 holds the on-board bins and section 1 the off-loaded ones. SectionCount is
			/// the number of sections, not a section itself.
			/// </summary>
			public enum Sections
			{
                BinsOnBoard,
                BinsOffLoaded,
				SectionCount
			}
			private BinListViewController m_controller;
			
			public TableViewDataSource (BinListViewController controller)
			{
				m_controller = controller;
			}

			/// <summary>
			/// Finds the row by position because one handler serves every reused cell. The button
			/// sits in the cell's ContentView, so its superview's superview is the cell. The cell's
			/// origin, converted into table coordinates, gives the index path.
			/// </summary>
			private void HandleEditButtonTouchUpInside (object sender, EventArgs e)
			{
				// find the location of the cell
				var cgPoint = ((UIButton)sender).Superview.Superview.ConvertPointToView(CGPoint.Empty, m_controller.tableView);
				var indexPath = m_controller.tableView.IndexPathForRowAtPoint(cgPoint);
				var selectedBin = BinAt(indexPath);
				// A temporary bin has no record yet, so it reopens the add editor with its number.
				// A known bin opens in ModifyExistingRecord mode, looked up again by its serial
				// number.
				if (selectedBin.isTemp)
				{
					m_controller.ShowAddBinItemEditor(selectedBin.SerialNum);
				}
				else
				{
					m_controller.ShowBinItemEditor (m_controller.Session.FindBinBySerialNumber (selectedBin.SerialNum), RecordEditorViewController.EditingMode.ModifyExistingRecord);
				}
			}
			
			/// <summary>
			/// Bins lists the on-board bins first, so an off-loaded row comes after all of them.
			/// </summary>
			private BinItem BinAt (NSIndexPath indexPath)
			{
				var bins = m_controller.Session.Bins.ItemsArray;
				// Off-loaded rows are offset by the number of on-board bins. For example, with 3
				// on-board bins, section 1 row 0 reads index 3 of the array.
				return bins[indexPath.Section == (int)Sections.BinsOnBoard? indexPath.Row : bins.Count (i => i.IsOnBoard) + indexPath.Row];
			}

			public override nint NumberOfSections (UITableView tableView)
			{
				return (int)Sections.SectionCount;
			}

			public override nint RowsInSection (UITableView tableview, nint section)
			{
				// Counts the bins whose IsOnBoard matches the section, so section 0 gets the
				// on-board bins and section 1 the rest.
				return m_controller.Session.Bins.ItemsArray.Count (i => i.IsOnBoard == (section == (int)Sections.BinsOnBoard));
			}

			public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
			{
				var bin = BinAt (indexPath);
				// A new cell, with its Edit button and handler, is built only when no "BinItem"
				// cell is free to reuse, so each cell is wired once.
				var cell = tableView.DequeueReusableCell ("BinItem") ?? NewBinCell ();
				cell.TextLabel.Text = bin.SerialNum;
				cell.DetailTextLabel.Text = bin.BinTypeId;
				return cell;
			}

			/// <summary>
			/// A bin's row: its number and type, and its Edit button, which opens the bin's record.
			/// </summary>
			private UITableViewCell NewBinCell ()
			{
				var cell = new UITableViewCell (UITableViewCellStyle.Subtitle, "BinItem");
				var edit = new UIButton (new CGRect (240, 5, 70, 34));
				edit.SetTitle ("Edit", UIControlState.Normal);
				edit.TouchUpInside += HandleEditButtonTouchUpInside;
				cell.ContentView.AddSubview (edit);
				return cell;
			}

			/// <summary>
			/// A tap on the row differs from the Edit button in one way: a known bin opens in
			/// MovingBin mode rather than ModifyExistingRecord.
			/// </summary>
			public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
			{
				// invoke the editor powerpanel                
				var selectedBin = BinAt(indexPath);
				if (selectedBin.isTemp)
				{
					m_controller.ShowAddBinItemEditor (selectedBin.SerialNum);
				}
				else
				{
					m_controller.ShowBinItemEditor (m_controller.Session.FindBinBySerialNumber (selectedBin.SerialNum), RecordEditorViewController.EditingMode.MovingBin);
				}
				tableView.DeselectRow (indexPath, false);
			}
		}

		public BinListViewController () : base ("BinListViewController", null)
		{
		}

        public Session Session { set; private get; }

		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();
		}

		#region View lifecycle

		public override void ViewDidLoad ()
        {
            base.ViewDidLoad ();
			m_scanner = new MyZBar.MyZBarCodeScanner();
			m_scanner.ScanSucc += HandleBarCodeScanSucc;
			btnBinOn.TouchUpInside += HandleBtnBinOnTouchUpInside;
			btnScan.TouchUpInside += (object a, EventArgs c) => {
				// The scanner accepts a code by the session's serial number length and pattern.
				m_scanner.Scan(Session.BinSerialNumLength, Session.BinSerialNumPattern);
			};
			// setup the tableView for datasource
			m_dataSource = new TableViewDataSource (this);
			tableView.Source = m_dataSource;

            tableView.SectionHeaderHeight = 40;
            tableView.SectionFooterHeight = 10;
        }

		private void HandleScanTouchUpInside (object sender, EventArgs e)
		{
			m_scanner.Scan (Session.BinSerialNumLength, Session.BinSerialNumPattern);
		}
		
		private void HandleBarCodeScanSucc (object sender2, MyZBar.MyZBarCodeScannerScanSuccEventArgs args)
		{
			// The bin found is held in m_editingBin, which TriggerEdit then hands to the editor.
			m_editingBin = Session.FindBinBySerialNumber(args.Text);

			// A bin with no match is added to Session.Bins first, so ShowAddBinItemEditor finds it
			// by its serial number.
			if (m_editingBin == null) {
				// create a new "temp" bin
				TriggerAddBinEditor(BinItem.Create(args.Text));
			} else {
				TriggerEdit(null);
			}
		}
		
		public override void ViewDidLayoutSubviews ()
        {
            base.ViewDidLayoutSubviews ();
            
			// Recounted on every layout, so the titles follow the list. For example, 3 on-board
			// and 2 off-loaded bins give "Bin on Board (3)" and "Bin off Board (2)".
			int onBoardCount = Session.Bins.ItemsArray.Count (i => i.IsOnBoard);
			int offboardCount = Session.Bins.ItemsArray.Count (i => !i.IsOnBoard);


			btnBinOn.SetTitle (String.Format("Bin on Board ({0})", onBoardCount), UIControlState.Normal);
			btnBinOff.SetTitle (String.Format("Bin off Board ({0})", offboardCount), UIControlState.Normal);
        }

		/// <summary>
		/// The scanned serial is new: its temporary bin joins the list and the add editor opens.
		/// </summary>
		private void TriggerAddBinEditor (BinItem bin)
		{
			// Once the temporary bin is in the list, the editor's lookup picks it up and the table
			// can show it.
			Session.Bins.Add (bin);
			ShowAddBinItemEditor (bin.SerialNum);
		}

		/// <summary>
		/// The scanned bin is known: the editor opens to move it.
		/// </summary>
		private void TriggerEdit (object sender)
		{
			ShowBinItemEditor (m_editingBin, RecordEditorViewController.EditingMode.MovingBin);
		}

		/// <summary>
		/// A bin put on board with its number typed: the add editor, its serial number open.
		/// </summary>
		private void HandleBtnBinOnTouchUpInside (object sender, EventArgs e)
		{
			ShowAddBinItemEditor (null);
		}
		
		private void ShowAddBinItemEditor(string initBinSerialNum)
		{
			// The add editor always runs in MovingBin mode. A null or empty InitBinSerialNum
			// leaves the serial field editable.
			var recordEditor = new RecordEditorViewController (RecordEditorViewController.EditingMode.MovingBin);
			recordEditor.Session = this.Session;
			recordEditor.Saved += HandleEditorSaved;
            recordEditor.InitBinSerialNum = initBinSerialNum;
            // Reuses the temporary bin that has this serial number; otherwise it creates a new bin
            // from that number.
            recordEditor.Bin = Session.Bins.ItemsArray.FirstOrDefault (b => b.isTemp && b.SerialNum == initBinSerialNum) ?? BinItem.Create (initBinSerialNum);
            NavigationController.PushViewController(recordEditor, true);
		}
		
		private void ShowBinItemEditor (BinItem bin, RecordEditorViewController.EditingMode mode)
		{
            RecordEditorViewController recordEditor = new RecordEditorViewController(mode);
            recordEditor.Session = this.Session;
			
			// configure the editor to the existing bin
            recordEditor.Bin = bin;

			// passing delegate handler
			recordEditor.Saved += HandleEditorSaved;

            NavigationController.PushViewController(recordEditor, true);            
		}
        
		private void HandleEditorSaved (object sender, EventArgs e)
		{
			// The editor is popped without animation before the list is rebuilt and reloaded
			// behind it.
			NavigationController.PopViewControllerAnimated (false);

			UpdateList();
			
			tableView.ReloadData ();
		}

        public override void ViewDidUnload()
        {
            base.ViewDidUnload();
            
            ReleaseDesignerOutlets();
        }
        #endregion

		public override void ViewWillAppear (bool animated)
		{
			base.ViewWillAppear (animated);
			// The bins are rebuilt each time the list appears, so changes made elsewhere are
			// shown.
			UpdateList ();
		}
		
		private void UpdateList ()
		{
			// update the complete list based on movement history, no filter at this stage
			// for show only now
			Session.RenderBinsFromMovements ();
		}

        #region UI
        private void ReleaseDesignerOutlets ()
        {
        }
		#endregion


	}
}
