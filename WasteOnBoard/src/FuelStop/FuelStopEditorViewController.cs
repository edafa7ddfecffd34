/*
 * Edits one fuel stop, held as the session's CurrentFuelStop, in a form with a station list.
 * StartEditing must run before the view loads, since ViewDidLoad reads Session.CurrentFuelStop to
 * fill the fields and choose a station. The chosen station is kept as an index into
 * Session.FuelStations, -1 when the place is typed instead. Save copies the form into the record
 * and adds a new one to the session's list; Save and Cancel raise Saved or Cancelled, and both end
 * in FinishEditing, which clears IsContentEditing and calls OnSaveOrCancel.
 */
using System;
using System.Linq;
using Foundation;
using UIKit;
using CoreGraphics;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.FuelStop
{
	[Register ("FuelStopEditorViewController")]
	public class FuelStopEditorViewController : UIViewController
	{
		private const string ViewName = "FuelStopView";

		/// <summary>
		/// Index into Session.FuelStations of the chosen station, or -1 when none is chosen; OnSave
		/// turns -1 into a null station id.
		/// </summary>
		int m_selectedFuelStationIndex;

		public FuelStopEditorViewController () : base (ViewName, null)
		{
			// These handlers are added first, so FinishEditing runs before any handler a caller
			// adds later.
			Saved += (sender, e) => FinishEditing ();
			Cancelled += (sender, e) => FinishEditing ();
		}

		Dalvaria.WasteOnBoard.Model.Session m_session;

		/// <summary>Called once an edit ends, saved or cancelled.</summary>
		public Action OnSaveOrCancel;

		/// <summary>True from StartEditing until the stop is saved or the edit cancelled.</summary>
		public bool IsContentEditing { get; private set; }

		/// <summary>
		/// Starts editing the given fuel stop, or a new one when null, on the app's session unless
		/// one was set.
		/// </summary>
		public void StartEditing (FuelStopRecord record)
		{
			// A session given through the Session property is kept; only a missing one is taken
			// from the app.
			m_session = m_session ?? AppDelegateCommon.SharedInstance.Session;
			// A new record is not in FuelStopRecords until OnSave adds it.
			m_session.CurrentFuelStop = record ?? new FuelStopRecord ();
			IsContentEditing = true;
		}

		void FinishEditing ()
		{
			IsContentEditing = false;
			if (OnSaveOrCancel != null)
				OnSaveOrCancel ();
		}

		public override void DidReceiveMemoryWarning ()
		{

		}


		public Dalvaria.WasteOnBoard.Model.Session Session
		{
			get { return m_session; }
			set
			{
				m_session = value;
			}
		}

		public event EventHandler Saved;
		public event EventHandler Cancelled;

		void OnCancelled()
		{
			if (Cancelled != null)
				Cancelled (this, EventArgs.Empty);
		}

		/// <summary>
		/// The fuel stop as typed, at the station chosen (or the place typed), now; a new one joins
		/// the session's fuel stops.
		/// </summary>
		void OnSave()
		{
			var stop = Session.CurrentFuelStop;
			stop.FuelStationId = m_selectedFuelStationIndex < 0 ? null : Session.FuelStations[m_selectedFuelStationIndex].Id;
			// The name is always the field's text, also when a station is chosen.
			stop.FuelStationName = txtLocatioin.Text;
			stop.FuelStopAt = DateTime.Now;
			stop.ReceiptNum = txtReceiptNum.Text;
			stop.Odometer = txtOdometer.Text;
			// On a parse failure TryParse writes 0: odometer text "12a" keeps Odometer as "12a"
			// and sets OdometerInt to 0.
			int.TryParse (txtOdometer.Text, out stop.OdometerInt);
			stop.Cost = txtCost.Text;
			// Parsed in the current culture: in one with a comma decimal, "45,5" gives 45.5; text
			// that fails gives 0.
			float.TryParse (txtCost.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out stop.CostFloat);
			stop.QtyInLitres = txtQty.Text;
			float.TryParse (txtQty.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out stop.QtyInLitresFloat);
			// A record already in the list, as when an existing stop is edited, is not added a
			// second time.
			if (!Session.FuelStopRecords.Contains (stop))
				Session.FuelStopRecords.Add (stop);
			if (Saved != null)
				Saved (this, EventArgs.Empty);
		}

		public override void ViewDidLoad ()
		{
			NavigationItem.RightBarButtonItem = new UIBarButtonItem (UIBarButtonSystemItem.Save, (s, e) => OnSave ());
			NavigationItem.LeftBarButtonItem = new UIBarButtonItem (UIBarButtonSystemItem.Cancel, (s, e) => OnCancelled ());

			var size = new CGSize(320, 417);
			View.Frame = new CGRect(CGPoint.Empty, UIScreen.MainScreen.Bounds.Size);
			// Content height is the fixed 417 less 50, so 367 points scroll.
			scrollView.ContentSize = new CGSize(size.Width, size.Height-50);

			labCost.Frame = new CGRect(0,0,320,50);
			var costFrame=labCost.Frame;
			// The label is first 320 by 50 at the origin, then stretched to the view's width.
			labCost.Frame = new CGRect(costFrame.X, costFrame.Y, this.View.Bounds.Width,costFrame.Height);
			labCost.BackgroundColor = UIColor.Black;
			labCost.Alpha = 0.5f;

			// With no active station (the back office knows none) no station is chosen and the place
			// is typed; a stored station id must still be active.
			var selectedFuelStation = !string.IsNullOrEmpty(Session.CurrentFuelStop.FuelStationId) ? 
				Session.FuelStations.FirstOrDefault(ts => ts.Id == Session.CurrentFuelStop.FuelStationId && ts.Active == true)
					: Session.FuelStations.FirstOrDefault(ts => ts.Active == true);
			// IndexOf gives -1 when no active station was found, so the place stays typed.
			m_selectedFuelStationIndex = Session.FuelStations.IndexOf(selectedFuelStation);
			txtLocatioin.Text = selectedFuelStation == null ? Session.CurrentFuelStop.FuelStationName : selectedFuelStation.Name;
			txtReceiptNum.Text = Session.CurrentFuelStop.ReceiptNum;
			txtOdometer.Text = Session.CurrentFuelStop.Odometer;
			txtQty.Text = Session.CurrentFuelStop.QtyInLitres;
			txtCost.Text = Session.CurrentFuelStop.Cost;
			
			// The list holds every station, active or not, so its indices are Session.FuelStations
			// indices; the preselection may be -1.
			var list = new SimpleListViewController(Session.FuelStations.Select(ts => new SimpleListViewController.Item(ts.Name, ts.Address, false)), Session.FuelStations.IndexOf(selectedFuelStation));
			list.Done += (sender, e) =>
			{
				// Only a different station overwrites the place text; picking the station already
				// chosen leaves it as typed.
				if (m_selectedFuelStationIndex != list.SelectedIndex)
				{
					m_selectedFuelStationIndex = list.SelectedIndex;

					var fuelStation = Session.FuelStations[m_selectedFuelStationIndex];
					txtLocatioin.Text = fuelStation.Name;
				}
			};

			View.AddSubview (list.View);

			// Typing into the place field can detach the chosen station (see OnTextChanged).
			txtLocatioin.EditingChanged += OnTextChanged;
			txtLocatioin.EditingDidBegin += OnTextEditingBegan;
		}

		/// <summary>
		/// A place typed is no station of the list.
		/// </summary>
		void OnTextChanged(object sender, EventArgs e)
		{
			// With "North" chosen, typing "North 2" sets the index to -1, so OnSave stores a null
			// station id and the name "North 2"; typing back "North" exactly does not reselect it.
			if (m_selectedFuelStationIndex >= 0 && Session.FuelStations[m_selectedFuelStationIndex].Name != txtLocatioin.Text)
				m_selectedFuelStationIndex = -1;
		}

		void OnTextEditingBegan(object sender, EventArgs e)
		{

		}

		public override void ViewDidAppear (bool animated)
		{
			
		}



		public override void ViewDidDisappear (bool animated)
		{
		
		}

		public override void ViewDidUnload ()
		{
			base.ViewDidUnload ();
			// Outlets are released after the base unload.
			ReleaseDesignerOutlets();
		}

		public override void ViewDidLayoutSubviews ()
		{
		}

		[Outlet]
		UILabel labCost { get; set; }

		[Outlet]
		UIScrollView scrollView { get; set; }

		[Outlet]
		UITextField txtCost { get; set; }

		[Outlet]
		UITextField txtLocatioin { get; set; }

		[Outlet]
		UITextField txtOdometer { get; set; }

		[Outlet]
		UITextField txtQty { get; set; }

		[Outlet]
		UITextField txtReceiptNum { get; set; }

		void ReleaseDesignerOutlets ()
		{
			// Each outlet is disposed and set to null.
			if (labCost != null) {
				labCost.Dispose ();
				labCost = null;
			}

			if (scrollView != null) {
				scrollView.Dispose ();
				scrollView = null;
			}

			if (txtCost != null) {
				txtCost.Dispose ();
				txtCost = null;
			}

			if (txtLocatioin != null) {
				txtLocatioin.Dispose ();
				txtLocatioin = null;
			}

			if (txtOdometer != null) {
				txtOdometer.Dispose ();
				txtOdometer = null;
			}

			if (txtQty != null) {
				txtQty.Dispose ();
				txtQty = null;
			}

			if (txtReceiptNum != null) {
				txtReceiptNum.Dispose ();
				txtReceiptNum = null;
			}
		}
	}

}
