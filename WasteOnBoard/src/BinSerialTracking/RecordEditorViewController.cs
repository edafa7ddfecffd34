/*
 * Edits one bin movement: the first section holds the bin type and the action, the second the
 * depot or tip site. On Save, the bin and the movement go to IAuditProvider.SharedInstance as an
 * update or an addition, and Saved is raised. The owner must set Session, InitBinSerialNum and Bin
 * before the view loads, because ViewDidLoad builds the data source and the data source picks its
 * movement once, when it is constructed. The choices are made in lists pushed over the editor (a
 * MonoTouch.Dialog radio list or a SimpleListViewController), which write into that same movement.
 * ViewWillAppear reloads the table when the editor comes back into view.
 */
using System;
using System.Linq;

using Foundation;
using UIKit;
using MonoTouch.Dialog;
using Dalvaria.WasteOnBoard.Model.BinTracking;

using Dalvaria.WasteOnBoard.Model;


namespace WasteOnBoard.BinSerialTracking
{
	public partial class RecordEditorViewController : UIViewController
	{
		/// <summary>
		/// MovingBin picks bin types as PutOnTheTruck, ModifyExistingRecord picks them as
		/// PutOffTheTruck, and only ModifyExistingRecord can update a stored movement on save.
		/// </summary>
		public enum EditingMode
		{
			MovingBin,
			ModifyExistingRecord
		};

		private static string LogSource = "RecordEditorViewController";
		private const string ViewName = "RecordEditorView";
		private MyZBar.MyZBarCodeScanner m_scanner;
		private UIBarButtonItem m_btnSave;
		private UIBarButtonItem m_btnCancel;
		private TableViewDataSource m_dataSource;
		private BinItem m_editingBin;
		public readonly EditingMode Mode;
		private bool m_showActionButton;
		private bool m_binInfoEditable;
        /// <summary>
        /// Null or empty when the serial number may be typed in the editor.
        /// </summary>
        private string m_initBinSerialNum = null;
        private BinItem m_bin;
        /// <summary>
        /// When set, this movement is edited in place of the bin's last one. It is cleared when the
        /// typed serial number differs from the initial one.
        /// </summary>
        private BinMovement m_binMovement = null;

        private class TableViewDataSource : UITableViewSource
		{
			public enum Sections
			{
				GeneralInfo,
				Location,
				SectionCount
			}
			private RecordEditorViewController m_controller;
			private BinItem m_editingBin;
            private const int SectionHeaderHeight = 45;
			private UIButton m_actionButton;
            private BinMovement m_editingMovement;
			public UITableViewCell GeneralInfoCell = null;

			/// <summary>
			/// Picks the movement to edit in this order: the controller's given movement, then a
			/// copy of the bin's last movement, then a new movement for the bin. The bin must be
			/// set unless a movement is given.
			/// </summary>
			public TableViewDataSource (RecordEditorViewController controller)
			{
				m_controller = controller;
				m_editingBin = m_controller.m_editingBin;
				if (controller.m_binMovement != null) {
					m_editingMovement = controller.m_binMovement;
				} else
				if (m_editingBin.LastMovement != null)
					m_editingMovement = BinMovement.FromExisting (m_editingBin.LastMovement);
				else
					m_editingMovement = BinMovement.Create (m_editingBin);
			}

			public BinMovement EditingMovement
			{
				get {
					return m_editingMovement;
				}
			}
            
			public override nint NumberOfSections (UITableView tableView)
			{
				return (int)Sections.SectionCount;
			}

			public override nint RowsInSection (UITableView tableview, nint section)
			{
				return 1;
			}

			/// <summary>
			/// The general info cell of the view shows the bin type, the location cell where the
			/// bin is moved.
			/// </summary>
			public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
			{
				UITableViewCell cell;
				if (indexPath.Section == (int)Sections.GeneralInfo) {
					// Uses the general info cell from the nib when it has one, otherwise a plain
					// Value1 cell, and keeps it in GeneralInfoCell.
					cell = GeneralInfoCell = m_controller.cellGeneralInfo ?? new UITableViewCell (UITableViewCellStyle.Value1, null);
					cell.TextLabel.Text = m_editingMovement.Code == null ? null : m_editingMovement.Code.ToString ();
				} else {
					cell = new UITableViewCell (UITableViewCellStyle.Value1, null);
					// For EmptyAtTipSite the tip site is held in Code, so that is shown; any other
					// action shows the Depot.
					var place = m_editingMovement.Action == BinMovementAction.EmptyAtTipSite ? m_editingMovement.Code : m_editingMovement.Depot;
					cell.TextLabel.Text = place == null ? null : place.ToString ();
				}
				return cell;
			}

			public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
			{
				// Which location list opens depends on the movement's action: tip sites for
				// EmptyAtTipSite, depots otherwise.
				if (indexPath.Section == (int)Sections.Location) {
					if (m_editingMovement.Action == BinMovementAction.EmptyAtTipSite) {
						SelectFromTipSiteList ();
					} else {
						SelectFromDepotList ();
					}
				} else {
					SelectFromBinTypeList();
				}

				tableView.DeselectRow (indexPath, false);
			}

			private void SelectFromBinTypeList ()
			{
				// Builds a one-level radio list titled by the action. Picking an entry sets the
				// movement's type and action and returns to the editor.
				Action<BinMovementAction> SetupListForBinTypes = delegate(BinMovementAction action)
				{
					var header = new RootElement(action == BinMovementAction.PutOffTheTruck ? "Bin Offloaded" : "Bin Onboard", new RadioGroup(0));

					// Only bin types whose ExtraInfo "Standard" entry is "true" are offered.
					var binTypes = (from binType in m_controller.Session.BinTypes
						  where binType.ExtraInfo ["Standard"] == "true"
						  select binType).ToList ();
					var elementList = binTypes.Select (binType => new RadioElement (binType.ToString ())).ToList ();

					var serialNumElement = new EntryElement("Serial No", "", m_controller.txtSerialNum.Text);
					// Each edit in this field is written straight into the bin's SerialNum.
					serialNumElement.Changed += (a, c) => m_editingBin.SerialNum = serialNumElement.Value;

					// prepare for a one level navigation controller.
					var mainSection = new Section
					{
						serialNumElement,
					};
					var binTypeSection = new Section();
					binTypeSection.AddAll(elementList);
					
					header.Add(mainSection);
					header.Add(binTypeSection);

					// configure the "leaf" nodes to trigger our single paging click
					foreach (var element in elementList)
					{
						element.Tapped += () =>
						{
							// figure out the selected element
							m_editingMovement.Code = binTypes[header.RadioSelected];
							m_editingMovement.Action = action;
							// Popping back runs the editor's ViewWillAppear, which reloads the
							// table to show the pick.
							m_controller.NavigationController.PopViewControllerAnimated(false);
						};
					}
					
					var frmDetailsViewController = new DialogViewController(header)
					{
						TableView = { BackgroundColor = UIColor.Clear }
					};
					
					m_controller.NavigationController.PushViewController(frmDetailsViewController, true);
				};

				// Only a bin with a meaningful last movement is checked.
				bool noBinMovement = m_editingBin.LastMovement == null || m_editingBin.LastMovement.CheckIfNoMeaningMovement; // no information
				bool onBoard = m_editingBin.LastMovement != null && m_editingBin.LastMovement.Action == BinMovementAction.PutOffTheTruck;
				bool offload = m_editingBin.LastMovement != null && m_editingBin.LastMovement.Action == BinMovementAction.PutOnTheTruck;
				// In MovingBin mode, a bin whose last movement is PutOffTheTruck gets the warning.
				// In ModifyExistingRecord mode, one whose last movement is PutOnTheTruck does.
				if (!noBinMovement && (m_controller.Mode == EditingMode.MovingBin ? onBoard : offload))
				{
					new UIAlertView("Warning", "You have to do off-load first", null, "OK").Show();
				}
				else
				{
					SetupListForBinTypes(m_controller.Mode == EditingMode.MovingBin ? BinMovementAction.PutOnTheTruck : BinMovementAction.PutOffTheTruck);
				}
			}
			
			// pick from list of Tip Site
			private void SelectFromTipSiteList ()
			{
				// The route's tip sites are offered as Codes made from their vendor number and
				// description. The pick becomes the movement's Code.
				var list = new SimpleListViewController ("Tip Sites", m_controller.Session.GetRouteOnlyTipSites.Select (t => new Code (t.VendorNumber, t.Description)).ToList (), (item)=> {
					m_editingMovement.Code = (Code)item;
				});
				// Picking an item returns to the editor.
				list.ItemSelected += delegate(object a, EventArgs c) {
					m_controller.NavigationController.PopViewControllerAnimated (false);
				};
				m_controller.NavigationController.PushViewController (list, true);
			}
			
			// pick from list of Depot/Location
			private void SelectFromDepotList ()
			{
				// The depots are offered as Codes made from their Id and Name. The pick becomes
				// the movement's Depot.
				var list = new SimpleListViewController ("Locations", m_controller.Session.Depots.Select (d => new Code (d.Id, d.Name)).ToList (), (item) => {
					m_editingMovement.Depot = (Code)item;
				});
				list.ItemSelected += delegate(object a, EventArgs c) {
					m_controller.NavigationController.PopViewControllerAnimated(false);
				};
				m_controller.NavigationController.PushViewController (list, true);
			}
		}

        public RecordEditorViewController (EditingMode mode) : base ("RecordEditorViewController", null)
		{
			Mode = mode;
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
			m_dataSource = new TableViewDataSource (this);
			tableView.Source = m_dataSource; // must call here otherwise empty cell of Section.GeneralInfo

			m_scanner = new MyZBar.MyZBarCodeScanner ();
			m_scanner.ScanSucc += HandleBarCodeScanSucc;
			btnScan.TouchUpInside += HandleScanTouchUpInside;

			m_btnSave = new UIBarButtonItem (UIBarButtonSystemItem.Save, HandleBtnSaveClicked);
			m_btnCancel = new UIBarButtonItem (UIBarButtonSystemItem.Cancel, (a, c) => { if (Canceled != null) Canceled (this, EventArgs.Empty); });
			NavigationItem.RightBarButtonItem = m_btnSave;
			NavigationItem.LeftBarButtonItem = m_btnCancel;
			// Shows the serial number given by the owner, or the bin's own number when none was
			// given.
			txtSerialNum.Text = m_initBinSerialNum ?? m_editingBin.SerialNum;

			// The field accepts typing only when the editor was opened without a serial number.
			txtSerialNum.Enabled = m_binInfoEditable;
			txtSerialNum.TouchDown += (object a, EventArgs c) => {
				// When the text differs from the initial serial number, the given movement is
				// dropped and the Location section (index 1) is reloaded.
				if (m_initBinSerialNum != null && String.Compare(m_initBinSerialNum, txtSerialNum.Text) != 0) {
					m_binMovement = null;
					tableView.ReloadSections(NSIndexSet.FromIndex(1), UITableViewRowAnimation.Automatic);
				}
			};

		}
		
        #endregion
			
		private void HandleScanTouchUpInside (object sender, EventArgs e)
		{
			m_scanner.Scan (Session.BinSerialNumLength, Session.BinSerialNumPattern);
		}
		
        private void HandleBarCodeScanSucc (object sender2, MyZBar.MyZBarCodeScannerScanSuccEventArgs args)
		{
			//only set the edit value, and we will use it to init the model
			txtSerialNum.Text = args.Text;
		}

        /// <summary>
        /// Back from a list pushed over it, the editor shows the type or place picked there.
        /// </summary>
        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            tableView.ReloadData();
        }

		private void HandleBtnSaveClicked (object sender, EventArgs e)
		{
			// A number typed for a new bin is the bin's; a bin the session knows by it is moved instead.
			if (m_binInfoEditable && m_editingBin.isTemp && !string.IsNullOrEmpty (txtSerialNum.Text))
				m_editingBin = Session.FindBinBySerialNumber (txtSerialNum.Text) ?? BinItem.Create (txtSerialNum.Text);
			// An update needs an existing movement that means something and has an Id; anything
			// else is added as a new movement. reading LastMovement throws if the bin has no
			// movement at all.
			if (Mode == EditingMode.ModifyExistingRecord
				&& !m_editingBin.LastMovement.CheckIfNoMeaningMovement
				&& m_editingBin.LastMovement.Id != null)
			{
				IAuditProvider.SharedInstance.UpdateBinMovement (m_editingBin, m_dataSource.EditingMovement);
			}else{
				IAuditProvider.SharedInstance.AddBinMovement (m_editingBin, m_dataSource.EditingMovement);
			}
			// notify our parent
			if (Saved != null)
			{
				Saved (this, EventArgs.Empty);
			}
		}
		
		public event EventHandler Saved;

		public event EventHandler Canceled;

        public override void ViewDidUnload()
        {
            base.ViewDidUnload();

            ReleaseDesignerOutlets();
        }

		/// <summary>
		/// Setting false removes the table's footer view; setting true changes nothing.
		/// </summary>
		private bool ShowActionButton{
			set{
				if (value == false)
				{
					this.tableView.TableFooterView = null;
				}
			}
		}

		public Session Session { set; private get; }

		/// <summary>
		/// An empty string makes the serial number editable, just as null does.
		/// </summary>
		public string InitBinSerialNum
		{
			set
			{
				m_binInfoEditable = string.IsNullOrEmpty(value);
				m_showActionButton = m_binInfoEditable;
				m_initBinSerialNum = value;
			}
		}
		
		/// <summary>
		/// A null bin removes the table footer.
		/// </summary>
		public BinItem Bin
		{
			set{
				m_editingBin = value;
				this.ShowActionButton = value != null;
			}
		}

		/// <summary>
		/// Reads the data source, so it is available only after the view has loaded.
		/// </summary>
		public BinMovement BinMovement { get { return m_dataSource.EditingMovement; } }

        #region UI

		private void ReleaseDesignerOutlets ()
		{
		}
		#endregion
	}
}
