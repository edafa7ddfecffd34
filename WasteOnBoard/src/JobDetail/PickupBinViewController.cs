/*
 * Card for the selected job's pickup: bin count through a segmented control, fill level through a
 * slider, weight through a text field and extra services through a popover. Edits write into
 * m_session.SelectedJob and then call UpdateView, which raises CardItemUpdated so the host
 * measures again. Update sets the session; all data is read through its SelectedJob. The nib
 * depends on the device idiom.
 */
using System;
using System.Linq;

using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Settings;
using Dalvaria.WasteOnBoard.Util;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.JobDetail
{
	[Register("PickupBinViewController")]
	public partial class PickupBinViewController : UIViewController, ICardItem
	{
		private static new string LogSource = "PickupBinView";

		/// <summary>
		/// While set, ShowPopOver reuses this popover with the content it was first created with;
		/// HidePopOver clears it.
		/// </summary>
		UIPopoverController				m_popOver;
		Session							m_session;

		/// <summary>
		/// Overwritten from configuration on each UpdateView.
		/// </summary>
		public bool ShowWeight;
		public bool ShowExtraButton;
		
		public PickupBinViewController ()
			: base (GetXib, null)
		{
		}

		#region View lifecycle

		/// <summary>
		/// iPad and iPhone load different nibs.
		/// </summary>
		static string GetXib
		{
			get
			{
				if (UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Pad)
					return "GPSTrack_WeightAndExtraServices_iPad";
				else
					return "GPSTrack_WeightAndExtraServices_iPhone";
			}
		}

		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			Logger.Warn (LogSource, "DidReceiveMemoryWarning.");
			// Outlets are disposed and nulled only while the view is not loaded, so the handlers
			// and UpdateView keep working on a loaded card.
			if (!this.IsViewLoaded)
				ReleaseDesignerOutlets ();
			
			base.DidReceiveMemoryWarning ();
		}

		public override void ViewDidLoad ()
		{
			Logger.Debug (LogSource, "ViewDidLoad");
			
			base.ViewDidLoad ();
			
			// Perform any additional setup after loading the view, typically from a nib.
			this.btnExtra.TouchUpInside += HandleBtnExtrahandleTouchUpInside;
			// A segment index is a bin count; a change asks for confirmation before it is written.
			this.segBinCount.ValueChanged += delegate(object a, EventArgs c) {
				int selectedIndex = (int)this.segBinCount.SelectedSegment;
				if (selectedIndex >= 0)
				{
					UIAlertController alert = UIAlertController.Create("Bins: " + this.segBinCount.TitleAt(selectedIndex), "This number of bins will now be picked.\n Do you go on?", UIAlertControllerStyle.Alert);
					UIAlertAction alerttop = UIAlertAction.Create(title: "Ok", style: UIAlertActionStyle.Default, handler: delegate
						{
							// The offset is taken against ContainersToService, not ContainersServiced, so
							// ModifyBinCount ends with ContainersServiced equal to the chosen index.
							// Example: ContainersToService 2, index 3, offset 1, new count 3.
							int iOffset = selectedIndex - m_session.SelectedJob.ContainersToService;
							ModifyBinCount (iOffset);
						});
					UIAlertAction alertbottom = UIAlertAction.Create(title: "Cancel", style: UIAlertActionStyle.Default, handler: delegate
						{
							// Cancel puts the control back to ContainersToService, which can differ
							// from the ContainersServiced shown before the change.
							segBinCount.SelectedSegment = m_session.SelectedJob.ContainersToService;
						});
					alert.AddAction(alerttop);
					alert.AddAction(alertbottom);
					this.PresentViewController(alert, true, Util.MyHelper.DismissOnTouch);
				}
			};
			this.sliderBinFull.ValueChanged += delegate(object sender, EventArgs args) {
				// Live label while dragging. Example: 0.37 shows "37%".
				this.lblFillingLvl.Text = "" + Convert.ToInt32(this.sliderBinFull.Value * 100) + "%";
			};
			// The job is written only when the finger lifts, not on each move; the value is
			// rounded to a whole percent.
			this.sliderBinFull.AddTarget (delegate(object a, EventArgs c) {
				int iValue = Convert.ToInt32 ((a as UISlider).Value * 100);
				ModifyBinFull (iValue);
			}, UIControlEvent.TouchUpInside | UIControlEvent.TouchUpOutside);
			// The handler is always attached and checks ShowWeight itself, so a setting that
			// UpdateView reads after load still takes effect.
			this.txtWeight.EditingChanged += HandleWeightValueChanged;
		}
		
		public event EventHandler ExtraServiceAdded;
		
		private void HandleBtnExtrahandleTouchUpInside (object sender, EventArgs e)
		{
			// A new extras controller is made on each tap, but ShowPopOver uses it only when no
			// popover exists.
			ExtraServiceViewController extrasController = new ExtraServiceViewController();
			
			extrasController.Cancel += (a,c) => { this.HidePopOver (); };
			
			extrasController.Save += HandleExtraServiceSave;
			this.ShowPopOver (this.btnExtra, extrasController);
		}
		
		/// <summary>
		/// Redraws, closes the popover, then tells listeners.
		/// </summary>
		private void HandleExtraServiceSave(object sender, EventArgs e)
		{
			this.UpdateView();
			this.HidePopOver ();
			if (this.ExtraServiceAdded != null) {
				this.ExtraServiceAdded (this, EventArgs.Empty);
			}
		}
		
		private void ShowPopOver(UIView button, UIViewController contentViewController)
		{
			if (this.m_popOver == null) {
				UINavigationController m_naviController = new UINavigationController(contentViewController);
				m_naviController.Title = "Extra Services";
				
				this.m_popOver = new UIPopoverController (m_naviController);
			}
			
			// The button's frame in this view's coordinates anchors the popover.
			CGRect rect = button.Superview.ConvertRectToView (button.Frame, this.View);
			CGSize popOverSizeOld = this.m_popOver.PopoverContentSize;
			// Width is the view width less 20, height reaches from the button down to the bottom,
			// and each side keeps the larger of the new and the current size. Example: a 320×500
			// view with the button at Y 200 asks for 300×300.
			CGSize popOverSize = new CGSize (this.View.Frame.Width - 20, this.View.Frame.Height - rect.Y);
			popOverSize.Height = Util.MyHelper.Max (popOverSize.Height, popOverSizeOld.Height);
			popOverSize.Width = Util.MyHelper.Max (popOverSize.Width, popOverSizeOld.Width);
			this.m_popOver.PopoverContentSize = popOverSize;
				
			this.m_popOver.PresentFromRect (rect, this.View, UIPopoverArrowDirection.Any, true);
		}
		
		private void HidePopOver()
		{
			if (this.m_popOver != null) {
				this.m_popOver.Dismiss (true);
				this.m_popOver = null;
			}
		}
		
		private void ModifyBinCount(int offset)
		{
			// Clamped at zero. Example: 2 to service with offset -5 gives 0.
			int iNewCount = Math.Max (this.m_session.SelectedJob.ContainersToService + offset, 0);
			m_session.SelectedJob.ContainersServiced = iNewCount;	
			
			UpdateView();
		}
		
		private void ModifyBinFull(int sliderValue)
		{
			// Kept to 0–100. Example: 130 becomes 100, and -5 becomes 0.
			sliderValue = Util.MyHelper.Max (Math.Min (sliderValue, 100), 0);
			m_session.SelectedJob.CapacityPercentage = sliderValue;	
			
			UpdateView();
		}

		public void Update (Session session, Job job)
		{
			// A null session is ignored and the previous one kept.
			if (session != null) {
				m_session = session;
				this.UpdateView();
			}
		}
		
		private bool IsEnabled
		{
			get
			{
				// Controls are editable only for a running session with a job selected that is not
				// paused.
				return this.m_session != null && this.m_session.Status == SessionStatus.Running && this.m_session.SelectedJob != null && this.m_session.SelectedJob.JobStatus != JobStatus.Paused;
			}
		}

		/// <summary>
		/// CardItemUpdated is raised before the labels change. The branches then cover a running
		/// session with a job, one without, a stopped session and no session.
		/// </summary>
		public void UpdateView()
		{
			this.ShowWeight = WobConfigFactory.Config.GpsTrack.ShowWeight;

			this.UpdateViewFrameSize ();
			
			if (this.m_session != null) {
				if (this.m_session.Status == SessionStatus.Running) {
					if (m_session.SelectedJob != null) {
						this.labPickupCount.Text = string.Format ("{0}", m_session.SelectedJob.ContainersServiced);
						this.labWeight.Text = string.Format ("{0}", m_session.SelectedJob.WeightInKg);
						this.labWeightUnit.Text = "kg";
						// The percentage becomes the slider's 0–1 value. Example: 45 gives 0.45.
						this.sliderBinFull.Value = (int)m_session.SelectedJob.CapacityPercentage / 100.0f;
						this.lblFillingLvl.Text = string.Format ("{0}%", m_session.SelectedJob.CapacityPercentage);
						// The segment shown is the serviced count.
						this.segBinCount.SelectedSegment = (int)this.m_session.SelectedJob.ContainersServiced;
						
						this.txtContainer.Text = m_session.SelectedJob.ContainersToService.ToString();
						this.txtWeight.Text = m_session.SelectedJob.WeightInKg.ToString();
					} else {
						this.labPickupCount.Text = "none job selected";
						this.labWeight.Text = "n/a";
						this.labWeightUnit.Text = "";
						this.sliderBinFull.Value = 0;
						this.lblFillingLvl.Text = "";
						this.segBinCount.SelectedSegment = -1;
						
						this.txtContainer.Text = "-";
						this.txtWeight.Text = "-";
					}
					
					// The chained assignment gives all four controls the same IsEnabled value.
					this.txtWeight.Enabled = this.segBinCount.Enabled = this.sliderBinFull.Enabled = this.btnExtra.Enabled = this.IsEnabled;
				} else {
					this.labPickupCount.Text = "n/a";
					this.labWeight.Text = "n/a";
					this.labWeightUnit.Text = "";
					this.sliderBinFull.Value = 0;
					this.lblFillingLvl.Text = "";
					this.segBinCount.SelectedSegment = -1;
					this.segBinCount.Enabled = this.sliderBinFull.Enabled = this.btnExtra.Enabled = false;
				}
			} else {
				this.labPickupCount.Text = "n/a";
				this.labWeight.Text = "n/a";
				this.sliderBinFull.Value = 0;
				this.lblFillingLvl.Text = "";
				this.segBinCount.SelectedSegment = -1;
				this.segBinCount.Enabled = this.sliderBinFull.Enabled = this.btnExtra.Enabled = false;
			}
		}

		private void UpdateViewFrameSize()
		{
			this.OnCardItemUpdated ();
		}

		private void HandleWeightValueChanged (object sender, EventArgs e)
		{
			// The text is parsed with the current culture; text that does not parse leaves the
			// job's weight unchanged.
			if (this.ShowWeight && sender == this.txtWeight) {
				double dWeight = 0.0;
				if (double.TryParse (this.txtWeight.Text, out dWeight)) {
					this.m_session.SelectedJob.WeightInKg = (float)dWeight;
					this.labWeight.Text = dWeight.ToString ();
				}
			}
		}

		#endregion
		
		
		#region ICardItem implementation
		
		/// <summary>
		/// Sizes the card to the view's frame, lays it out and returns its height; zero before
		/// load.
		/// </summary>
		public nfloat ContentHeightForTableViewCell
		{
			get
			{
				if (this.IsViewLoaded) {
					UIView cardView = this.CardView;
					cardView.Frame = new CGRect (0,0, this.View.Frame.Width, this.View.Frame.Height);
					cardView.LayoutSubviews();
					return cardView.Frame.Height;
				} else {
					return 0.0f;
				}
			}
		}
		
		public UIView CardView
		{
			get
			{
				return this.View;
			}
		}
		
		public event EventHandler CardItemUpdated;
		
		private void OnCardItemUpdated()
		{
			if (this.CardItemUpdated != null)
			{
				this.CardItemUpdated (this, EventArgs.Empty);
			}
		}
		
		#endregion

		#region Outlets

		[Outlet]
		UIButton btnExtra { get; set; }

		[Outlet]
		UIButton btnSerialCableStatus { get; set; }

		[Outlet]
		UILabel labBinFull { get; set; }

		[Outlet]
		UILabel labPickupCount { get; set; }

		[Outlet]
		UILabel labSerialCableStatus { get; set; }

		[Outlet]
		UILabel labWeight { get; set; }

		[Outlet]
		UILabel labWeightUnit { get; set; }

		[Outlet]
		UILabel lblFillingLvl { get; set; }

		[Outlet]
		UISegmentedControl segBinCount { get; set; }

		[Outlet]
		UISlider sliderBinFull { get; set; }

		[Outlet]
		UITextField txtContainer { get; set; }

		[Outlet]
		UITextField txtWeight { get; set; }

		#endregion

		/// <summary>
		/// Disposes and nulls each outlet listed that is set; DidReceiveMemoryWarning calls it only
		/// while the view is not loaded.
		/// </summary>
		private void ReleaseDesignerOutlets()
		{
			if (btnSerialCableStatus != null) {
				btnSerialCableStatus.Dispose ();
				btnSerialCableStatus = null;
			}
			if (labBinFull != null) {
				labBinFull.Dispose ();
				labBinFull = null;
			}
			if (labPickupCount != null) {
				labPickupCount.Dispose ();
				labPickupCount = null;
			}
			if (labSerialCableStatus != null) {
				labSerialCableStatus.Dispose ();
				labSerialCableStatus = null;
			}
			if (labWeight != null) {
				labWeight.Dispose ();
				labWeight = null;
			}
			if (labWeightUnit != null) {
				labWeightUnit.Dispose ();
				labWeightUnit = null;
			}
			if (lblFillingLvl != null) {
				lblFillingLvl.Dispose ();
				lblFillingLvl = null;
			}
			if (segBinCount != null) {
				segBinCount.Dispose ();
				segBinCount = null;
			}
			if (sliderBinFull != null) {
				sliderBinFull.Dispose ();
				sliderBinFull = null;
			}
			if (txtContainer != null) {
				txtContainer.Dispose ();
				txtContainer = null;
			}
			if (txtWeight != null) {
				txtWeight.Dispose ();
				txtWeight = null;
			}
		}
	}
}
