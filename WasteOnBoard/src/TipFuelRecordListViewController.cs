/*
 * Lists a session's tip records and fuel stops in a two-section table, each section headed by a
 * title and an add button. The data source reads the session set through Session, or the app's
 * session when none was set, and builds a fresh cell for each row. Each add button creates its
 * storyboard editor once and reuses it. A new empty edit starts only if none is in progress, and
 * the editor goes to ChangeToDetail. When the editor finishes, the list reloads and the editor is
 * dismissed. Session can be set only after ViewDidLoad, because the data source is created there.
 */
using System;
using Foundation;
using UIKit;
using WasteOnBoard.FuelStop;
using WasteOnBoard.Tip;
using Dalvaria.WasteOnBoard.DataAccess;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;

namespace WasteOnBoard
{
	/// <summary>
	/// Controller of TipFuelRecordListViewController
	/// </summary>
	[Register("TipFuelRecordListViewController")]
	public partial class TipFuelRecordListViewController : UIViewController
	{
		private const string ViewName = "TipFuelRecordView";

		/// <summary>
		/// Called by HandleCancelClicked after any modal editor has been dismissed.
		/// </summary>
		public Action OnCancel = null;
		/// <summary>
		/// Has to be set before an add button is tapped, since the data source's forwarding lambda
		/// calls it unchecked.
		/// </summary>
		public Action<UIViewController> ChangeToDetail = null;

		private TableViewDataSource m_dataSource = null;

		public TipFuelRecordListViewController()
		{
		}

		public Session Session
		{
			// Write-only; it is stored on the data source, which exists only from ViewDidLoad.
			set { m_dataSource.Session = value; }
		}
		
		private void UpdateList()
		{
			tableView.ReloadData();
		}
		
		public override void DidReceiveMemoryWarning()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning();
		}
		

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			this.tableView.BackgroundColor = UIColor.Clear;

			m_dataSource = new TableViewDataSource(this);
			// The editors the add buttons open go where the app shows this list's details.
			m_dataSource.ChangeDetail = controller => ChangeToDetail(controller);
			// Headers are built before the source is attached, so the first reload already finds
			// them, sized to the table's width at load.
			CopySectionHeaderViewFromStoryboard();
			this.tableView.Source = m_dataSource;
		}

		public override void ViewDidUnload()
		{
			base.ViewDidUnload();
			
			// Clear any references to subviews of the main view in order to
			// allow the Garbage Collector to collect them sooner.
			ReleaseDesignerOutlets();
		}

		private void HandleCancelClicked(object sender, EventArgs e)
		{
			// Dismisses in order: the modal editor, then the owner's OnCancel, then any floating
			// editor. The modal reference is cleared even when none was set.
			if (this.m_dataSource.CurrentModalViewController != null)
			{
				this.m_dataSource.CurrentModalViewController.DismissViewController(animated: true, completionHandler: null);
			}

			this.m_dataSource.CurrentModalViewController = null;

			if (this.OnCancel != null)
			{
				this.OnCancel();
			}

			if (this.m_dataSource.FloatingController != null)
			{
				this.m_dataSource.FloatingController.DismissViewController(animated: true, completionHandler: null);
			}
		}

		/// <summary>
		/// The storyboard's section headers carry the add buttons of the two lists; the data source
		/// makes its own from them.
		/// </summary>
		private void CopySectionHeaderViewFromStoryboard()
		{
			m_dataSource.CreateSectionHeaders(this.tableView.Frame.Width);
		}

		private partial class TableViewDataSource : UITableViewSource
		{
			public Action OnCancel;
			public Action<UIViewController> ChangeDetail;
			private TipFuelRecordListViewController m_controller = null;
			private UIButton m_addTipRecordButton = null;
			private UIButton m_addFuelStopRecordButton = null;
			private TipRecordEditorViewController2 m_tipRecordEditor;
			private FuelStopEditorViewController m_fuelStopRecordEditor;
			private UIPopoverController m_popOver = null;
			
			public TableViewDataSource(TipFuelRecordListViewController controller)
			{
				this.m_controller = controller;
			}

			public Session Session { get; set; }

			/// <summary>The editor presented modally, if any.</summary>
			public UIViewController CurrentModalViewController { get; set; }

			/// <summary>The floating panel showing an editor, if any.</summary>
			public UIViewController FloatingController { get; set; }

			/// <summary>
			/// One header view per section, indexed by section number. Until CreateSectionHeaders
			/// runs, no header views are returned.
			/// </summary>
			UIView[] m_sectionHeaders;

			public void CreateSectionHeaders(nfloat width)
			{
				this.m_addTipRecordButton = new UIButton(UIButtonType.ContactAdd);
				this.m_addTipRecordButton.TouchUpInside += this.OnAddTipRecord;
				this.m_addFuelStopRecordButton = new UIButton(UIButtonType.ContactAdd);
				this.m_addFuelStopRecordButton.TouchUpInside += this.OnAddFuelStopRecord;
				// Order must match Sections: tipping first, then fuel stops.
				m_sectionHeaders = new[] { MakeHeader(width, "Tipping", m_addTipRecordButton), MakeHeader(width, "Fuel stops", m_addFuelStopRecordButton) };
			}

			static UIView MakeHeader(nfloat width, string title, UIButton addButton)
			{
				var header = new UIView(new CoreGraphics.CGRect(0, 0, width, SectionHeaderHeight));
				header.AddSubview(new UILabel(new CoreGraphics.CGRect(15, 0, width - 60, SectionHeaderHeight)) { Text = title });
				// A 44-point button at the right edge, vertically centred. With the 51-point
				// header, its top is (51 - 44) / 2, which is 3 in integer arithmetic.
				addButton.Frame = new CoreGraphics.CGRect(width - 44, (SectionHeaderHeight - 44) / 2, 44, 44);
				header.AddSubview(addButton);
				return header;
			}

			public override nint NumberOfSections(UITableView tableView)
			{
				// SectionCount follows the last real section, so this returns 2.
				return (nint)(int)Sections.SectionCount;
			}

			/// <summary>
			/// The session's tip records, then its fuel stops.
			/// </summary>
			public override nint RowsInSection(UITableView tableView, nint section)
			{
				var session = Session ?? AppDelegateCommon.SharedInstance.Session;
				// Section 0 counts tip records and any other section counts fuel stops. With no
				// session at all, every section is empty.
				return session == null ? 0 : section == (int)Sections.Tipping ? session.TipRecords.Count : session.FuelStopRecords.Count;
			}

			public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
			{
				var session = Session ?? AppDelegateCommon.SharedInstance.Session;
				if (indexPath.Section == (int)Sections.Tipping)
				{
					// Cells are created for each row rather than dequeued. The fuel cell's
					// LayoutSubviews is called by hand, so its row view exists before UpdateCell
					// fills it.
					var tipCell = new TipRecordTableViewCell();
					tipCell.UpdateCell(session.TipRecords[(int)indexPath.Row]);
					return tipCell;
				}
				var fuelCell = new FuelStopRecordTableCellView();
				fuelCell.LayoutSubviews();
				fuelCell.UpdateCell(session.FuelStopRecords[(int)indexPath.Row]);
				return fuelCell;
			}

			public override UIView GetViewForHeader(UITableView tableView, nint section)
			{
				return m_sectionHeaders == null ? null : m_sectionHeaders[section];
			}

			public override nfloat GetHeightForHeader(UITableView tableView, nint section)
			{
				return SectionHeaderHeight;
			}
			
			private void OnAddTipRecord(object sender, EventArgs e)
			{
				if (this.m_tipRecordEditor == null)
				{
					this.m_tipRecordEditor = UIStoryboard.FromName("WasteOnBoard", null).InstantiateViewController("TipRecordEditor2") as TipRecordEditorViewController2;
					// The tip editor is kept and reused; its finalized handler is added once, when it
					// is created.
					this.m_tipRecordEditor.OnFinalized += (a, c) => this.DismissPopOverOrModalView();
				}

				// An edit in progress is resumed as it stands, so reopening the editor keeps
				// unsaved input.
				if (this.m_tipRecordEditor.IsContentEditing == false)
				{
					this.m_tipRecordEditor.StartEditing(null);
				}

				this.ChangeDetail(this.m_tipRecordEditor);
			}
			
			private void OnAddFuelStopRecord(object sender, EventArgs e)
			{
				if (this.m_fuelStopRecordEditor == null)
				{
					this.m_fuelStopRecordEditor = UIStoryboard.FromName("WasteOnBoard", null).InstantiateViewController("fuelStopRecordEditor") as FuelStopEditorViewController;
					// Assigned rather than added, so reusing the editor never stacks handlers.
					m_fuelStopRecordEditor.OnSaveOrCancel = this.DismissPopOverOrModalView;
				}
			
				if (this.m_fuelStopRecordEditor.IsContentEditing == false)
				{
					this.m_fuelStopRecordEditor.StartEditing(null);
				}

				this.ChangeDetail(this.m_fuelStopRecordEditor);
			}

			private void DismissPopOverOrModalView()
			{
				// The list reloads first, so a saved record shows. Then the popover is dismissed
				// if visible; otherwise whatever this list's controller presents is dismissed.
				this.m_controller.UpdateList();
				if (this.m_popOver != null && this.m_popOver.IsVisible == true)
				{
					this.m_popOver.Dismiss(animated: true);
				}
				else
				{
					this.m_controller.DismissViewController(animated: true, completionHandler: null);
				}
			}
			

			private enum Sections
			{
				/// <summary>
				/// The values double as table section indices.
				/// </summary>
				Tipping = 0,
				FuelStop = 1,
				SectionCount
			};

			/// <summary>
			/// Header height in points, shared by MakeHeader and GetHeightForHeader.
			/// </summary>
			private static int SectionHeaderHeight = 51;
		}
	}
}
