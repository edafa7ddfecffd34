/*
 * Shows one bin-tracking item (serial number, container size, action and a warning icon) in a
 * nib-loaded view controller, and hosts that controller's view inside a table cell. The cell's
 * UpdateCell builds a fresh controller for each update, reads its View so the outlets are loaded,
 * then passes the item through the Data setter, which stores it and fills the labels at once. The
 * warning icon is set later, in ViewDidLayoutSubviews, from the stored item. The cell's
 * LayoutSubviews stretches the hosted view over its content area, and CellHeight reports that
 * view's frame height.
 */
using System;
using Foundation;
using UIKit;
using CoreGraphics;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model;
using System.Drawing;

namespace WasteOnBoard.BinSerialTracking
{

	#region ViewController

	[Preserve]
	[Foundation.Register ("BinItemViewController")]
	public class BinItemViewController : UIViewController
	{
		/// <summary>
		/// Item last set through Data; null until then, which makes ViewDidLayoutSubviews do
		/// nothing.
		/// </summary>
		private Dalvaria.WasteOnBoard.Model.BinTracking.BinItem m_data;

		bool m_showCheckbox = false; //hide the check box be default

		bool m_isCheckboxChecked = false;

		public BinItemViewController () : base ("Dalvaria.WasteOnBoard.sellaLin.BinItemViewController", null)
		{			
		}

		//set and show the data on view
		public BinItem Data
		{
			// UpdateView writes to the label outlets right away, so the view must be loaded before
			// this is set; UpdateCell does that by reading ctrl.View first.
			set
			{
				this.m_data = value;
				this.UpdateView ();
			}
		}

		public Session Session{
			set{  }
		}
			
		public bool ShowCheckbox
		{
			// Only toggles Hidden on the button; the checked and unchecked images are chosen once
			// in ViewDidLoad from the value stored here, so setting this after load does not
			// change them.
			set
			{
				m_showCheckbox = value;

				btnCheckbox.Hidden = false;

				if (value==false) {
					btnCheckbox.Hidden = true;
				}
			}
		}

		public bool IsCheckboxChecked {
			// Reads the button's own Selected state, so it needs the outlet connected.
			get { return btnCheckbox.Selected; }
		}

		void UpdateView()
		{
			labSerialNum.Text = m_data.SerialNum;
            labSerialNum.Font = ThemeProvider.Current.FontUltraLight24;
			// The enum value is used as an index into the name list: a ContainerSize of 2 shows
			// "SmallBin Size", while a value outside 0 to 5 falls back to the enum's own ToString
			// with no suffix.
			int iContainerSize = (int)m_data.ContainerSize;
			if (iContainerSize >= 0 && iContainerSize < 6) {

				var strings = "Unknown,BeverageCarton,SmallBin,LargeBin,SmallDumpster,LargeDumpster".Split (',');

				labBinType.Text = strings [iContainerSize]+" Size";
			} else {
				labBinType.Text = m_data.ContainerSize.ToString ();
			}

            labBinType.Font = ThemeProvider.Current.Font;

			// Process action text
			switch (m_data.Action)
			{
			// Actions not listed here leave the label's current text; PartialEmpty and EmptyMerge
			// share one title.
			case BinItem.Actions.AddToJob:
				labActionTitle.Text = "Adjustment";
				break;
			case BinItem.Actions.RemoveFromJob:
				labActionTitle.Text = "Removed Container";
				break;
			case BinItem.Actions.Default:
				labActionTitle.Text = "Container";
				break;
			case BinItem.Actions.Add:
				labActionTitle.Text = "Adding Container";
				break;
			case BinItem.Actions.Queue:
				labActionTitle.Text = "Collected Container";
				break;
			case BinItem.Actions.Swap:
				labActionTitle.Text = "Swapping Container";
				break;
			case BinItem.Actions.PartialEmpty:
				labActionTitle.Text = "Emptied Container";
				break;
			case BinItem.Actions.EmptyMerge:
				labActionTitle.Text = "Emptied Container";
				break;
			}

			labActionTitle.TextColor = ThemeProvider.Current.ComplimentColor;
            labActionTitle.Font = ThemeProvider.Current.Font;
		}

		public nfloat ContentHeightForTableViewCell
		{
			// Frame height of the hosted view, which the cell's LayoutSubviews sets to the content
			// view's height.
			get{ return this.View.Frame.Height; }
		}

		public override void ViewDidLayoutSubviews()
		{
			// Layout can run before Data is set; without an item there is nothing to decide.
			if (m_data == null)
				return;
			if (m_data.IsWarning) {
				imgBinStatus.Image = UIImage.FromBundle ("imgWarning");
				imgBinStatus.Hidden = false;
			} else {
				imgBinStatus.Image = null;
				imgBinStatus.Hidden = true;
			}

		}

		//Memory in iPad start to shrink
		// Also known as Memory Warning -
		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();

			// Release any cached data, images, etc that aren't in use.
		}

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();

			// Decided once at load from the ShowCheckbox value set so far; with the checkbox off,
			// both states get no image.
			if (m_showCheckbox) {

				this.btnCheckbox.TouchDown += (sender, e) => {
				};
				this.btnCheckbox.SetImage(UIImage.FromBundle("imgUncheckedYellow"), UIControlState.Normal);
				this.btnCheckbox.SetImage(UIImage.FromBundle("imgCheckedYellow"), UIControlState.Selected);

			} else {
				this.btnCheckbox.SetImage(null, UIControlState.Selected);
				this.btnCheckbox.SetImage(null, UIControlState.Normal);
			}
		
		}

		public override void ViewDidUnload()
		{
			base.ViewDidUnload ();
			// Disposes and nulls the outlets once the view is unloaded, so the controller holds no
			// native views.
			ReleaseDesignerOutlets ();
		}

		[Outlet]
		UILabel labSerialNum { get; set; }

		[Outlet]
		UILabel labBinType { get; set; }

		[Outlet]
		UILabel labActionTitle { get; set; }

		[Outlet]
		UIButton btnCheckbox { get; set; }

		[Outlet]
		UIImageView imgBinStatus { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (labSerialNum != null) {
				labSerialNum.Dispose ();
				labSerialNum = null;
			}

			if (labBinType != null) {
				labBinType.Dispose ();
				labBinType = null;
			}

			if (labActionTitle != null) {
				labActionTitle.Dispose ();
				labActionTitle = null;
			}

			if (btnCheckbox != null) {
				btnCheckbox.Dispose ();
				btnCheckbox = null;
			}

			if (imgBinStatus != null) {
				imgBinStatus.Dispose ();
				imgBinStatus = null;
			}
		}
	}

	#endregion

	#region TableViewCell

	public class BinItemTableViewCell : UITableViewCell
	{
		/// <summary>
		/// Controller whose view is currently shown in ContentView; null until UpdateCell first
		/// runs.
		/// </summary>
		BinItemViewController m_dataView;

		public BinItemTableViewCell() : base(UITableViewCellStyle.Default, ReusableId)
		{
		}

		public BinItemTableViewCell(NSString identKey) : base(UITableViewCellStyle.Default, identKey)
		{
		}


		//Position the controller constructed from the storyboard
		public override void LayoutSubviews()
		{
			base.LayoutSubviews ();
			if (m_dataView != null) {
				ContentView.BackgroundColor = UIColor.Clear;
				// Fills the whole content view on each layout pass, so the hosted view follows
				// cell size changes, with a clear background so that view shows through.
				m_dataView.View.Frame = new CGRect (ContentView.Bounds.X, ContentView.Bounds.Y, 
					ContentView.Bounds.Width, ContentView.Bounds.Height);
			}

		}

		public bool ShowCheckbox
		{
			set
			{
			}
		}

		public nfloat CellHeight
		{
			get
			{
				// Throws if UpdateCell has not run yet, since m_dataView is still null.
				return m_dataView.ContentHeightForTableViewCell;
			}
		}

		//show the data on cell
		public void UpdateCell(Session session, BinItem newData)
		{
			// A new controller on every update; its view goes in at index 0, behind other
			// subviews, before the previous view is removed.
			var ctrl = new BinItemViewController ();
			// Reading ctrl.View loads the nib and connects the outlets, which the Data setter
			// below needs.
			ContentView.InsertSubview (ctrl.View, 0);
			if (m_dataView != null) {
				m_dataView.View.RemoveFromSuperview ();
			}
				
			ctrl.Session = session;
			ctrl.Data = newData;
            m_dataView = ctrl;
		}

		/// <summary>
		/// Default reuse identifier, used by the parameterless constructor.
		/// </summary>
		public static readonly NSString ReusableId = new NSString("BinItemTableViewCell");
	}
	#endregion


}
