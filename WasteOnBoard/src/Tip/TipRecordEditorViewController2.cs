/*
 * Edits the session's CurrentTipRecord: tip site, unit, docket number, follow-up number, and
 * weights in and out with a live net weight. SetData or StartEditing must run before the view
 * loads, since ViewDidLoad reads the session. Tip sites come from the session's active route-only
 * ones and are picked from a SimpleListViewController panel that slides open over the scroll view;
 * units are picked the same way. On Save, FetchData copies the form into the record and the
 * session saves it; Saved, raised only on success, and Cancelled both run FinishEditing, which
 * raises OnFinalized. Keyboard and end-of-editing observers are added as the view appears and
 * removed as it disappears.
 */
using System;
using System.Linq;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using UIKit;

using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using System.Globalization;


namespace WasteOnBoard.Tip
{
	[Register ("TipRecordEditorViewController2")]
	public partial class TipRecordEditorViewController2 : UIViewController
	{
		private const string ViewName = "AddWeightReceipt";
		/// <summary>
		/// Unit then suffix; the suffix passed is empty, so the labels show the unit alone.
		/// </summary>
		private const string UomLbl = "{0}{1}";
		private const string UomLblExt = " / {0}";
		private const string LogSource = "TipRecordEditor2";
		/// <summary>
		/// Container of the last panel shown; HidePanel animates inside it.
		/// </summary>
		private UIView _coverView;
		SimpleListViewController m_simpleList;
		int m_selectedUomIndex;
		/// <summary>
		/// Index into the active tip-site array built in ViewDidLoad, written when a site is
		/// picked.
		/// </summary>
		int m_selectedSiteIndex;

		Session _session;
		Job _currentJob;

		public TipRecordEditorViewController2 () : base (ViewName, null)
		{
			// Added first, so FinishEditing runs before handlers added later.
			Saved += (sender, e) => FinishEditing ();
			Cancelled += (sender, e) => FinishEditing ();
		}

		/// <summary>
		/// True from StartEditing until the record is saved or the edit cancelled.
		/// </summary>
		public bool IsContentEditing { get; private set; }

		/// <summary>
		/// Raised when an edit ends, saved or cancelled.
		/// </summary>
		public event EventHandler OnFinalized;

		/// <summary>
		/// Starts editing the given record, or a new one when null, on the app's session unless
		/// SetData gave another.
		/// </summary>
		public void StartEditing (TipRecord record)
		{
			// A session given by SetData is kept; only a missing one is taken from the app.
			_session = _session ?? AppDelegateCommon.SharedInstance.Session;
			// A new record lives only as CurrentTipRecord until it is saved.
			_session.CurrentTipRecord = record ?? new TipRecord (null);
			IsContentEditing = true;
		}

		void FinishEditing ()
		{
			IsContentEditing = false;
			if (OnFinalized != null)
				OnFinalized (this, EventArgs.Empty);
		}


		public override void DidReceiveMemoryWarning ()
		{

		}

		public override void ViewDidLoad ()
		{
			NavigationItem.RightBarButtonItem = new UIBarButtonItem (UIBarButtonSystemItem.Save, OnSave);
			NavigationItem.LeftBarButtonItem = new UIBarButtonItem (UIBarButtonSystemItem.Cancel, OnCancel);
			btnSelectTipSite.TouchUpInside += (sender, e) => ShowTipSiteList();
			// The unit list always opens with its first entry marked.
			btnSelectUom.TouchUpInside += (sender, e) => ShowUomList(0);

			// Fixed once at load; the site list's indices point into this array.
			var tipSites = _session.GetRouteOnlyTipSites.Where(ts => ts.Active == true).ToArray();
			txtDocketNum.Text = _session.CurrentTipRecord.DocketNum;

			var selectedUom = _session.CurrentUom;
			// FetchData later stores this label's text as the record's unit.
			labUOM.Text = selectedUom;
			labWeightInUom.Text = 
				string.Format (System.Globalization.CultureInfo.CurrentCulture, UomLbl, WeightConvert.GetPreferedWeightUnits (), string.Empty);
			labWeightOutUom.Text = 
				string.Format (System.Globalization.CultureInfo.CurrentCulture, UomLbl, WeightConvert.GetPreferedWeightUnits (), string.Empty);
			labNetWeightUom.Text = 
				string.Format (System.Globalization.CultureInfo.CurrentCulture, UomLbl, WeightConvert.GetPreferedWeightUnits (), string.Empty);

			txtWeightIn.Text = WeightConvert.GetWeightValue (_session.CurrentTipRecord.WeightInFloat);
			txtWeightOut.Text = WeightConvert.GetWeightValue (_session.CurrentTipRecord.WeightOutFloat);
			txtFollowUp.Text = _session.CurrentTipRecord.FolluwUpNumber;
			// The net figure is worked out from the fields just filled.
			UpdateWeightNet ();

			// A stored site id must match an active route-only site, else no site is shown; a
			// record with no id shows the first active site without writing its id to the record.
			var selectedSite = _session.CurrentTipRecord.TipSiteId.HasValue ? 
				_session.GetRouteOnlyTipSites.FirstOrDefault (ts => ts.Id == _session.CurrentTipRecord.TipSiteId && ts.Active == true)
					: tipSites.FirstOrDefault ();
			
			if (selectedSite == null) {
				// The address label keeps its previous text.
				labTipSite.Text = string.Empty;
			} else {
				labTipSite.Text = selectedSite.Name;
				labTipSiteAddress.Text = selectedSite.Address;
			}

			// The list marks the shown site's position in tipSites, or nothing.
			m_simpleList = new SimpleListViewController (
				tipSites
				.Select (ts => new SimpleListViewController.Item (ts.Name, ts.Address, false)), selectedSite == null ? (int?)null : Array.IndexOf (tipSites, selectedSite));
			m_simpleList.Done += (sender, e) => {
					m_selectedSiteIndex = m_simpleList.SelectedIndex;
					// The record takes the site id at once, before Save, and the follow-up number
					// is checked again against the new site.
					_session.CurrentTipRecord.TipSiteId = tipSites[m_selectedSiteIndex].Id;
					UpdateTipListSelectedLabel(tipSites[m_selectedSiteIndex].Name,tipSites[m_selectedSiteIndex].Address);
					ValidFollowUpNumber();
				HidePanel (_coverView, m_simpleList);
			};
			// The site list starts open when the view loads.
			ShowPanel (scrollView.Frame, scrollView, m_simpleList);
		}

		NSObject _keyboardWillShow, _textDidEndEditing;

		public override void ViewWillAppear (bool animated)
		{
			base.ViewWillAppear (animated);
			// Added each time the view appears and removed when it disappears.
			_keyboardWillShow = NSNotificationCenter.DefaultCenter.AddObserver (UIKeyboard.WillShowNotification, (notification) =>
			{
				// The keyboard's end frame sets the insets of the scroll view's first subview: a
				// 260-point keyboard gives a 260 content inset and a 130 indicator inset.
				var r = UIKeyboard.FrameEndFromNotification (notification);
				((UIScrollView)((UIView)scrollView).Subviews [0]).ContentInset = new UIEdgeInsets (0, 0, r.Height, 0);
				((UIScrollView)((UIView)scrollView).Subviews [0]).ScrollIndicatorInsets = new UIEdgeInsets (0, 0, r.Height / 2, 0);
			});

		}
		void ShowTipSiteList()
		{
			ShowPanel (scrollView.Frame, scrollView, m_simpleList);
		}
		void UpdateTipListSelectedLabel(string name, string address)
		{
			labTipSite.Text=name;
			labTipSiteAddress.Text=address;
		}
		void ShowUomList(int selectedIndex)
		{
			// Units for no job plus those of the selected job; with no selected job only the
			// former match.
			var uoms = _session.Uoms.Where (u => u.ForJob == null || u.ForJob == this._session.SelectedJob?.JobNumber).ToArray();
			var list = new SimpleListViewController (uoms
				.Select (unit => new SimpleListViewController.Item (unit.UnitOfMeasurement, null, false)), selectedIndex);
			list.Done += (sender, e) => 
			{
					m_selectedUomIndex = list.SelectedIndex;
					// The chosen unit goes to the label and to the session, so the next editor
					// opens with it.
					labUOM.Text = ((Dalvaria.WasteOnBoard.Model.Uom)(uoms [list.SelectedIndex])).UnitOfMeasurement;
					_session.CurrentUom = uoms [list.SelectedIndex].UnitOfMeasurement;
				HidePanel(_coverView,list);
			};
			ShowPanel (scrollView.Frame, scrollView, list);
		}
		void ShowPanel(CGRect rect, UIView container, UIViewController panel)
		{
			// The panel starts 32 points below the given frame's origin, 250 wide and 0 high, and
			// grows to 113 high over 0.3 seconds.
			var new_rect = new CGRect (rect.X, rect.Y + 32, 250, 0);
			panel.View.Frame = new_rect;


			container.Add (panel.View);
			// Remembered so the Done handlers can pass it to HidePanel.
			_coverView = container;

			UIView.Animate (0.3, 0, UIViewAnimationOptions.TransitionNone | UIViewAnimationOptions.AllowUserInteraction, () => {
				new_rect.Height = 113;
				panel.View.Frame = new_rect;
			}, null);
		}
		void HidePanel(UIView container, UIViewController panel)
		{
			UIView.Animate (0.3, 0, UIViewAnimationOptions.TransitionNone | UIViewAnimationOptions.AllowUserInteraction, () => {
				// The panel shrinks to an empty frame, then leaves its superview once the
				// animation ends.
				panel.View.Frame = new CGRect(0,0,0,0);
			}, () => {
				panel.View.RemoveFromSuperview();
				panel.BecomeFirstResponder ();

			});
		}



		public override void ViewDidUnload ()
		{
			// Release any retained subviews of the main view.
			base.ViewDidUnload ();
			ReleaseDesignerOutlets ();
		}
		public override void ViewDidAppear (bool animated)
		{
			// This controller becomes the follow-up field's delegate each time the view appears.
			txtFollowUp.WeakDelegate = this;
			// Registered while the view shows and with no sender filter, so PostFollowUp runs
			// whenever any text field finishes editing then.
			_textDidEndEditing = NSNotificationCenter.DefaultCenter.AddObserver(UITextField.TextDidEndEditingNotification,PostFollowUp);

			// An app-started event is tracked on every appearance.
			this.TrackEvent (CommunityCategory.App, CommunityEventAction.AppStarted, CommunityEventLabel.AppStarted);

		}

		public override void ViewDidDisappear (bool animated)
		{
			this.TrackScreen (CommunityScreenName.AddWeightReceipt, scrollView);
			// Both observers are removed here, matching ViewWillAppear and ViewDidAppear.
			if (_keyboardWillShow != null)
				NSNotificationCenter.DefaultCenter.RemoveObserver (_keyboardWillShow);
			if (_textDidEndEditing != null)
				NSNotificationCenter.DefaultCenter.RemoveObserver (_textDidEndEditing);


		}

		public void SetData (Session session, Job job)
		{
			// Must come before the view loads to take effect there.
			_session = session;
			_currentJob = job;
		}

		void PostFollowUp (NSNotification notification)
		{
			ValidFollowUpNumber ();
		}

		void ValidFollowUpNumber()
		{
			// Nothing is checked while the text equals the stored number or is null or blank.
			if( string.Equals(this._session.CurrentTipRecord.FolluwUpNumber, txtFollowUp.Text)
				||txtFollowUp.Text==null
				||txtFollowUp.Text.Trim().Length==0 )
				return;
			// Not checked while the record has no active tip site (a new record's until one is chosen).
			var tipSites = _session.GetRouteOnlyTipSites.FirstOrDefault(ts => ts.Id == _session.CurrentTipRecord.TipSiteId && ts.Active == true);
			if (tipSites == null)
				return;
			string tipSiteName = tipSites.Name;

			int previousPortion;
			// The validator gets the typed number, the site's name and all the session's tip
			// records, and reports the expected number through previousPortion.
			FollowUpValidation followUp = new FollowUpValidation (txtFollowUp.Text, tipSiteName, _session.TipRecords,out previousPortion);

			// A valid number clears the error label.
			lblError.Text = followUp.IsValidFollowUp ? "" : "Next "+tipSiteName+" Tip Sheet/Portion Number " + previousPortion;
		
		}

		void UpdateWeightNet()
		{
			Decimal weightIn, weightOut;
			Decimal weightInAmount, weightOutAmount;
			int weightDiff;

			// Decimals are accepted, as FetchData accepts them; text that fails to parse counts
			// as 0 for the net figure.
			if (Decimal.TryParse (txtWeightIn.Text, out weightIn))
			{
				weightInAmount = (Decimal) weightIn;
			}
			else
			{
				weightInAmount = (Decimal) 0;
			}

			if (Decimal.TryParse (txtWeightOut.Text, out weightOut))
			{
				weightOutAmount = (Decimal) weightOut;
			}
			else
			{
				weightOutAmount = (Decimal) 0;
			}

			// Scaled by 100 and rounded half up: in 10, out 12.345 gives 234.5 plus 0.5, cut to
			// 235; in 12, out 10 gives -199.5, cut to -199, which the next step turns to 0.
			weightDiff = (int)((weightOutAmount-weightInAmount)*100+0.5m);
			// A negative difference shows 0.
			weightDiff=((float)weightDiff/100<0)?0:weightDiff;

			// Unscaled and turned into kilograms, which GetWeightValue takes: 10000 shows 100.
			labNetWeight.Text = WeightConvert.GetWeightValue((float)WeightConvert.ToSaveWeight(weightDiff/100m));
		}
		void FetchData(ref TipRecord tipRecord)
		{
			var tipSites = _session.GetRouteOnlyTipSites.Where(ts => ts.Active == true);
			// SelectedIndex indexes the active-site array, which must match the order the list was
			// built from; with no site the record has none.
			var site = tipSites.ElementAtOrDefault(m_simpleList.SelectedIndex);
			// With no site at that index, the id is null.
			tipRecord.TipSiteId = site?.Id;

			tipRecord.Uom = labUOM.Text;
			// The waste type weighed: the site's one in the unit chosen, else its first.
			var uom = labUOM.Text;
			tipRecord.WasteTypeUom = site?.WasteTypeUoms.FirstOrDefault (u => u.UOM == uom) ?? site?.WasteTypeUoms.FirstOrDefault ();
			tipRecord.DocketNum = txtDocketNum.Text;

			// An empty follow-up field leaves the stored number as it was.
			if (!string.IsNullOrEmpty(txtFollowUp.Text))
			{
				tipRecord.FolluwUpNumber = txtFollowUp.Text;
			}
			Decimal weightInAmount, weightOutAmount;
			// As in UpdateWeightNet, decimals are accepted here; they are converted for storage
			// and then cut to an int.
			if (Decimal.TryParse (txtWeightIn.Text, out weightInAmount))
			{
				// The cast drops any fraction of the converted weight.
				tipRecord.WeightInFloat = (int) WeightConvert.ToSaveWeight (weightInAmount);
			}
			else
			{
				tipRecord.WeightInFloat = 0;
			}

			if (Decimal.TryParse (txtWeightOut.Text, out weightOutAmount))
			{
				tipRecord.WeightOutFloat = (int) WeightConvert.ToSaveWeight (weightOutAmount);
			}
			else
			{
				tipRecord.WeightOutFloat =0;
			}


		}

		public event EventHandler Saved;
		public event EventHandler Cancelled;
		public event EventHandler WasteDisposalUpdated;

		void OnCancel (object sender, EventArgs args)
		{
			if (Cancelled != null)
			{
				Cancelled (this, EventArgs.Empty);
			}
		}

		void OnSave (object sender, EventArgs args)
		{
			TipRecord tipRecord;
			tipRecord = _session.CurrentTipRecord;
			// FetchData fills the record from the form before the session saves it.
			FetchData (ref tipRecord);

			// Saved is raised only when the session reports the record as Saved; a refusal shows
			// on the editor.
			if (_session.SaveTipRecord (tipRecord) == RecordStatus.Saved)
			{
				if (Saved != null)
				{
					Saved (this, EventArgs.Empty);
				}
			}
			else
				lblError.Text = "Not saved: no tip site";
		}

		[Outlet]
		UIButton btnSelectTipSite { get; set; }

		[Outlet]
		UIButton btnSelectUom { get; set; }

		[Outlet]
		UILabel labNetWeight { get; set; }

		[Outlet]
		UILabel labNetWeightUom { get; set; }

		[Outlet]
		UILabel labTipSite { get; set; }

		[Outlet]
		UILabel labTipSiteAddress { get; set; }

		[Outlet]
		UILabel labUOM { get; set; }

		[Outlet]
		UILabel labWasteCode { get; set; }

		[Outlet]
		UILabel labWasteDesc { get; set; }

		[Outlet]
		UILabel labWeightIn { get; set; }

		[Outlet]
		UILabel labWeightInUom { get; set; }

		[Outlet]
		UILabel labWeightNet { get; set; }

		[Outlet]
		UILabel labWeightOut { get; set; }

		[Outlet]
		UILabel labWeightOutUom { get; set; }

		[Outlet]
		UILabel lblError { get; set; }

		[Outlet]
		UILabel lblFollowUp { get; set; }

		[Outlet]
		UIScrollView scrollView { get; set; }

		[Outlet]
		UITextField txtDocketNum { get; set; }

		[Outlet]
		UITextField txtFollowUp { get; set; }

		[Outlet]
		UITextField txtWeightIn { get; set; }

		[Outlet]
		UITextField txtWeightOut { get; set; }

		void ReleaseDesignerOutlets ()
		{
			// Each outlet is disposed and set to null.
			if (btnSelectTipSite != null) {
				btnSelectTipSite.Dispose ();
				btnSelectTipSite = null;
			}

			if (btnSelectUom != null) {
				btnSelectUom.Dispose ();
				btnSelectUom = null;
			}

			if (labNetWeight != null) {
				labNetWeight.Dispose ();
				labNetWeight = null;
			}

			if (labNetWeightUom != null) {
				labNetWeightUom.Dispose ();
				labNetWeightUom = null;
			}

			if (labTipSite != null) {
				labTipSite.Dispose ();
				labTipSite = null;
			}

			if (labTipSiteAddress != null) {
				labTipSiteAddress.Dispose ();
				labTipSiteAddress = null;
			}

			if (labUOM != null) {
				labUOM.Dispose ();
				labUOM = null;
			}

			if (labWasteCode != null) {
				labWasteCode.Dispose ();
				labWasteCode = null;
			}

			if (labWasteDesc != null) {
				labWasteDesc.Dispose ();
				labWasteDesc = null;
			}

			if (labWeightIn != null) {
				labWeightIn.Dispose ();
				labWeightIn = null;
			}

			if (labWeightInUom != null) {
				labWeightInUom.Dispose ();
				labWeightInUom = null;
			}

			if (labWeightNet != null) {
				labWeightNet.Dispose ();
				labWeightNet = null;
			}

			if (labWeightOut != null) {
				labWeightOut.Dispose ();
				labWeightOut = null;
			}

			if (labWeightOutUom != null) {
				labWeightOutUom.Dispose ();
				labWeightOutUom = null;
			}

			if (lblError != null) {
				lblError.Dispose ();
				lblError = null;
			}

			if (lblFollowUp != null) {
				lblFollowUp.Dispose ();
				lblFollowUp = null;
			}

			if (scrollView != null) {
				scrollView.Dispose ();
				scrollView = null;
			}

			if (txtDocketNum != null) {
				txtDocketNum.Dispose ();
				txtDocketNum = null;
			}

			if (txtFollowUp != null) {
				txtFollowUp.Dispose ();
				txtFollowUp = null;
			}

			if (txtWeightIn != null) {
				txtWeightIn.Dispose ();
				txtWeightIn = null;
			}

			if (txtWeightOut != null) {
				txtWeightOut.Dispose ();
				txtWeightOut = null;
			}
		}
	}
}
