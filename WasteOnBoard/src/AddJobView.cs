using System;
using System.Collections.Generic;
using System.Linq;
using BigTed;
using MonoTouch.Dialog;
using Foundation;
using UIKit;
using MapKit;
using CoreLocation;
using WasteOnBoard.Map;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard
{
	[Register("AddJobView")]
	public partial class AddJobView : UIViewController
	{
        /// <summary>
        /// Screen name passed to TrackViewStart and TrackViewEnd, so both calls report the same
        /// view.
        /// </summary>
        private const string ViewName = "AddJob";

		/// <summary>
		/// These statics are shared by every AddJobView instance and outlive any single screen.
		/// </summary>
		static ServiceType _lastSelectedServiceTypeId;
		static string _lastSelectedWasteTypeId;
        static string _lastSelectedBinTypeId;
		static int _lastSelectedBinCount;

		JobDetailPickerModel m_jobDetailPickerModel;

		/// <summary>
		/// Tag values are the UIView.Tag numbers on the views and buttons, so renumbering a member
		/// breaks ViewWithTag lookups and the sender.Tag checks in showPopOver.
		/// </summary>
		enum InputViewTag
		{
			CustName = 1,
			CustAddress,
			CustSuberb,
			CustZipCode,
			CustState,
			ContactName,
			ContactPhone,
			BinType = 100,
			WasteType,
			ServiceType,
			BinCount,
			DateAndTime = 150,
			Instructions = 200,
		}
			
		public AddJobView(IntPtr handle) : base(handle)
		{
			Initialize();
		}
		
		[Export ("initWithCoder:")]
		public AddJobView(NSCoder coder) : base(coder)
		{
			Initialize();
		}
				
		/// <summary>
		/// Loads a different nib for phone and tablet, so both nibs must define the same outlets.
		/// </summary>
		public AddJobView() : base(UserInterfaceIdiomIsPhone ? "AddJobView_iPhone" : "AddJobView_iPad", null)
		{
			Initialize();
		}
		
		/// <summary>
		/// The form for a new job, or (copy) for a copy of the given job; the job's pin is kept on
		/// the given map, which may be null.
		/// </summary>
		public AddJobView(Session session, bool copy, Job job, MKMapView map) : this()
		{
			m_session = session;
			m_map = map;
			CopyFromJob = copy ? job : null;
		}

		void Initialize()
		{
		}

		static bool UserInterfaceIdiomIsPhone
		{
			get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
		}

		/// <summary>
		/// "Today 14:30" for today, else the day and date with the time, e.g. "Tue 15 Dec 2026 09:00".
		/// </summary>
		static string ToFriendlyDateTimeString(DateTime dateTime)
		{
			return dateTime.Date == DateTime.Today ? "Today " + dateTime.ToString("HH:mm") : dateTime.ToString("ddd d MMM yyyy HH:mm");
		}

		MKMapView m_map;
		JobAnnotation m_jobPin;

		void centerMap(MKMapView map, CLLocationCoordinate2D location)
		{
			if (map != null)
				map.SetCenterCoordinate(location, true);
		}

		/// <summary>
		/// Moves the form's one pin to the job; a job without coordinates has no pin.
		/// </summary>
		void updateJobPin(MKMapView map, Job job)
		{
			if (map == null)
				return;
			if (m_jobPin != null)
				map.RemoveAnnotation(m_jobPin);
			m_jobPin = Double.IsNaN(job.GeoLatitude) ? null : new JobAnnotation(job);
			if (m_jobPin != null)
				map.AddAnnotation(m_jobPin);
		}

		/// <summary>
		/// The phone nib holds the same outlets as the iPad one, so its form is filled the same way.
		/// </summary>
		void InitializeForTable()
		{
			UpdateViewIPad();
		}

		
		UIPopoverController m_popOver;

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

            // The date button title and DateAndTime both start from the same "now", so they match
            // when the view opens.
            DateTime now = DateTime.Now;
            btnDateAndTime.SetTitle(ToFriendlyDateTimeString(now), UIControlState.Normal);
            DateAndTime = now;
            
            UseCurvedBorder(instructions);

            // The Google lookup button is shown only on iPad, because findAddrOnGoogleMap presents
            // the geocoder in a popover.
            btnFindAddrOnGoogle.Hidden = UserInterfaceIdiomIsPhone;
		}

        void UseCurvedBorder(UIView view)
        {
            view.Layer.BorderWidth = 1;
            view.Layer.CornerRadius = 7;
            view.Layer.BorderColor = UIColor.LightGray.CGColor;
            view.ClipsToBounds = true; //Optional depending on your layout of the text etc.
        }
		
		/// <summary>
		/// Picker and table setup run on every appearance rather than once in ViewDidLoad, so they
		/// pick up a job or session set after loading.
		/// </summary>
		public override void ViewDidAppear(bool animated)
		{
            AppDelegateCommon.SharedInstance.TrackView(ViewName);

			if (UserInterfaceIdiomIsPhone) {
                InitializeForTable();
			} else {
				UpdateViewIPad();
			}
			
		}

		public override void ViewDidDisappear(bool animated)
		{
            AppDelegateCommon.SharedInstance.TrackEvent(ViewName, "ViewEnd", null, 0);
		}
		
		Session m_session;
		public Session Session { set { m_session = value; } }

		DateTime m_dateTime;
		/// <summary>
		/// The setter also updates the button title, so assign through this property to keep the
		/// label in step.
		/// </summary>
		DateTime DateAndTime
		{
			get { return m_dateTime; }
			set
			{
				m_dateTime = value;
                btnDateAndTime.SetTitle( ToFriendlyDateTimeString(m_dateTime), UIControlState.Normal );
			}
		}

        // Storage of job info.
		Job m_job;
		/// <summary>
		/// Builds a fresh Job with the source's Id, location, contact, bin, waste, service and
		/// instructions. The customer name and address fields are reset, with the state set to
		/// "AU". With null the job stays empty. Session must be set first, because the map calls
		/// dereference m_session.
		/// </summary>
		public Job CopyFromJob
		{
			set {
				var job = value;
                m_job = new Job();
                if (job != null) {
                    m_job.JobNumber = job.JobNumber;
                    m_job.CreatedOnDevice = true;

                    m_job.CustName = "";
                    m_job.CustAddress1 = "";
                    m_job.CustCity = "";
                    m_job.CustZip = "";
                    m_job.CustState = "AU";
                    m_job.GeoLatitude = job.GeoLatitude;
                    m_job.GeoLongitude = job.GeoLongitude;
                    m_job.CallInContact = job.CallInContact;
                    m_job.CallInPhone = job.CallInPhone;
                    m_job.ContainerType = job.ContainerType;
                    m_job.WasteType = job.WasteType;
                    m_job.ServiceType = job.ServiceType;
                    m_job.ContainerNumber = job.ContainerNumber;
                    foreach (var instruction in job.Instructions)
                        m_job.Instructions.Add(instruction);
				}
				// A NaN latitude means no location, so the map is only re-centred when the job has
				// coordinates; the pin is updated either way.
				if (!Double.IsNaN(m_job.GeoLatitude))
					centerMap(m_map, new CLLocationCoordinate2D(m_job.GeoLatitude, m_job.GeoLongitude));
				updateJobPin(m_map, m_job);
			}
		}


		/// <summary>
		/// The picker model is built from the session's code lists. A missing list is fetched
		/// first, at most one per call, in service, waste, bin order; the model is built once all
		/// three are there.
		/// </summary>
		void UpdateViewIPad()
		{
			if (m_session.ServiceTypes == null)
			{
				m_session.RetrieveCodes(GotServiceCodes);
				return;
			}
			else if (m_session.WasteTypes == null)
			{
				m_session.RetrieveCodes(GotWasteCodes);
				return;
			}
			else if (m_session.BinTypes == null)
			{
				m_session.RetrieveCodes(GotBinCodes);
				return;
			}
			m_jobDetailPickerModel = new JobDetailPickerModel(m_job,
			               m_session.ServiceTypes.ConvertAll(x => x.Description),
			               m_session.WasteTypes.ConvertAll(x => x.Description),
			               m_session.BinTypes.ConvertAll(x => x.Description));
			picker.Model = m_jobDetailPickerModel;
		}

		// A list that came builds the picker again, which fetches the next missing one.
		void GotServiceCodes() { if (m_session.ServiceTypes != null) InvokeOnMainThread(UpdateViewIPad); }
		void GotWasteCodes() { if (m_session.WasteTypes != null) InvokeOnMainThread(UpdateViewIPad); }
		void GotBinCodes() { if (m_session.BinTypes != null) InvokeOnMainThread(UpdateViewIPad); }

        // Select the given code id from the given list of codes, for the corresponding column of the
        // picker view.
        void SelectPickerItem(JobDetailPickerModel.Columns col, string selectedId, List<ServiceType> codeList)
        {
            // With a null id nothing is selected. Otherwise row 0 is selected first, so an id not
            // found in the list leaves the placeholder row chosen. The model's Selected must run
            // before the picker is reloaded and moved, or the model and the wheel disagree.
            if (selectedId != null) {
                var pickerItem = (JobDetailPickerModel)picker.Model;
                pickerItem.Selected(picker, 0, (int)col);
                picker.ReloadAllComponents();
                picker.Select(0, (int)col, false);
                for (int index = 0; index < codeList.Count; index++)
                {
                    if (selectedId == codeList[index].Code)
                    {
                        pickerItem.Selected(picker, index, (int)col);
                        picker.ReloadAllComponents();
                        picker.Select(index, (int)col, false);
                        break;
                    }
                }
            }
        }
		
		void SelectPickerItem(JobDetailPickerModel.Columns col, string selectedId, List<Code> codeList)
		{
            if (selectedId != null) {
                var pickerItem = (JobDetailPickerModel)picker.Model;
                pickerItem.Selected(picker, 0, (int)col);
                picker.ReloadAllComponents();
                picker.Select(0, (int)col, false);                
                for (int index = 0; index < codeList.Count; index++)
                {
                    if (selectedId == codeList[index].Id)
                    {
                        pickerItem.Selected(picker, index, (int)col);
                        picker.ReloadAllComponents();
                        picker.Select(index, (int)col, false);
                        break;
                    }
                }
            }
		}
		
		/// <summary>
		/// Writes the form's fields into the form's job and returns it: customer, address, contact,
		/// state, the picker's service/waste/bin type, bin count, date and instructions. A field
		/// left empty (or a picker column on its placeholder row) keeps the job's value, so a copy
		/// keeps what it took from its source.
		/// </summary>
		public Job GetJobFromUserInputData()
		{
			m_job.CustName = GetTextOfView(InputViewTag.CustName, m_job.CustName);
			m_job.CustAddress1 = GetTextOfView(InputViewTag.CustAddress, m_job.CustAddress1);
			m_job.CustCity = GetTextOfView(InputViewTag.CustSuberb, m_job.CustCity);
			m_job.CustZip = GetTextOfView(InputViewTag.CustZipCode, m_job.CustZip);
			m_job.CallInContact = GetTextOfView(InputViewTag.ContactName, m_job.CallInContact);
			m_job.CallInPhone = GetTextOfView(InputViewTag.ContactPhone, m_job.CallInPhone);
			var state = m_session.States?.Find(x => x.Description == GetTextOfView(InputViewTag.CustState, null));
			if (state != null)
				m_job.CustState = state.Id;
			if (m_jobDetailPickerModel != null)
			{
				if (m_jobDetailPickerModel.SelectedServiceType > 0)
					m_job.ServiceDescription = (m_job.ServiceType = m_session.ServiceTypes[m_jobDetailPickerModel.SelectedServiceType]).Description;
				if (m_jobDetailPickerModel.SelectedWasteType > 0)
					m_job.WasteType = m_session.WasteTypes[m_jobDetailPickerModel.SelectedWasteType].Id;
				if (m_jobDetailPickerModel.SelectedBinType > 0)
					m_job.ContainerType = m_session.BinTypes[m_jobDetailPickerModel.SelectedBinType].Id;
			}
			m_job.BulkBinCount = GetTextOfView(InputViewTag.BinCount, m_job.BulkBinCount);
			m_job.ScheduledStartTime = DateAndTime;
			if (!String.IsNullOrEmpty(instructions.Text))
				m_job.AddOrUpdateInstruction("Instructions", instructions.Text, null, 0, 0, 0, DateAndTime, ViewName);
			return m_job;
		}

		/// <summary>
		/// The text of the tagged text field, or the title of the tagged button; empty gives the
		/// given default.
		/// </summary>
		string GetTextOfView(InputViewTag viewTag, string defaultValue)
		{
			var view = View.ViewWithTag((int)viewTag);
			var text = view is UITextField ? ((UITextField)view).Text : view is UIButton ? ((UIButton)view).Title(UIControlState.Normal) : null;
			return String.IsNullOrEmpty(text) ? defaultValue : text;
		}

		public event EventHandler JobSaved;
		
		[Action ("saveJob:")]
		void saveJob(UIBarButtonItem sender)
		{
            GetJobFromUserInputData();
            // Checks service, then bin type, then waste, and reports only the first one missing. A
            // missing address is added to that message. Example: no service and no address gives
            // "No Service Type selected, and no Job Address specified."
            String message = "";
            if (m_job.ServiceType == null)
            {
                message = "No Service Type selected";
            }
            else if (m_job.ContainerType == null)
            {
                message = "No Bin Type selected";
            }
            else if (m_job.WasteType == null)
            {
                message = "No Waste Type selected";
            }
            if (m_job.CustAddress1 == null || m_job.CustAddress1.Length == 0)
            {
                if (message.Length == 0) {
                    message = "No Job Address specified";
                }
                else
                {
                    message = message + ", and no Job Address specified.";
                }
            }
            else if (message.Length != 0)
            {
                message = message + ".";
            }
            if (message.Length != 0)
            {
                BTProgressHUD.ShowToast(message, UserInterfaceIdiomIsPhone ? ProgressHUD.MaskType.Clear : ProgressHUD.MaskType.None, false, 2000);
            }
            else
            {
                // JobSaved is raised, and the form (or the navigation stack it is in) dismissed,
                // only after the session reports success. On failure the form stays open so the
                // user can retry.
                m_session.AddJob(m_job, 
                    (success) => {
                        if (success)
                        {
                            if (JobSaved != null) JobSaved(this, EventArgs.Empty);
                            ((UIViewController)NavigationController ?? this).DismissViewController(true, null);
                        }
                        else
                        {
                            new UIAlertView("Unable to Add Job", "Please try again later", null, "OK").Show();
                        }
                    });
            }
		}
		
		/// <summary>
		/// Dismiss and Delete both close the form without adding the job; Cancel stays on it.
		/// </summary>
		[Action ("cancel:")]
		void cancel(UIBarButtonItem button)
		{
			var alert = new UIAlertView("", "Do you want to delete this job? Or just dismiss the new job creation dialog?", null, "Cancel", "Dimiss", "Delete");
			alert.Clicked += (sender, e) => {
				if (e.ButtonIndex != alert.CancelButtonIndex)
					((UIViewController)NavigationController ?? this).DismissViewController(true, null);
			};
			alert.Show();
		}
		
		[Action ("findAddrOnGoogleMap:")]
		void findAddrOnGoogleMap(UIButton sender)
		{
			var geoView = new GeocoderView();
			
			// On Done, the popover is closed before reading the result. A null SelectedResult only
			// closes it. Otherwise the address fields, coordinates, map centre and pin are all
			// updated from that result.
			EventHandler doneHandler = (a, c) => {
				m_popOver.Dismiss(true);
				var geoRes = geoView.SelectedResult;
				if (geoRes != null)
				{
					string strNumber, suburb, state, zip;
					GeocoderView.GetAddressComponents(geoRes, 
						out strNumber, out suburb, out state, out zip);
					SetTextForView(InputViewTag.CustAddress, strNumber);
					SetTextForView(InputViewTag.CustSuberb, suburb);
					SetTextForView(InputViewTag.CustState, state);
					SetTextForView(InputViewTag.CustZipCode, zip);
					m_job.GeoLatitude = geoRes.Location.Latitude;
					m_job.GeoLongitude = geoRes.Location.Longitude;
					centerMap(m_map, new CLLocationCoordinate2D(m_job.GeoLatitude, m_job.GeoLongitude));
					updateJobPin(m_map, m_job);
				}
			};
			EventHandler cancelHandler = (a, c) => m_popOver.Dismiss(true);
			
			geoView.Done += doneHandler;
			geoView.Cancelled += cancelHandler;
			// The geocoder query is "address, suburb, state", as typed in the form (else the job's).
			// Empty fields still leave their comma separators in the string.
			geoView.Address = GetTextOfView(InputViewTag.CustAddress, m_job.CustAddress1) + ", " + GetTextOfView(InputViewTag.CustSuberb, m_job.CustCity) + ", " + m_job.CustState;
			
			ShowPopOver(sender, geoView);
		}
		
		void SetTextForView(InputViewTag viewTag, string textValue)
		{
			var view = View.ViewWithTag((int)viewTag);
			if (view is UITextField)
				((UITextField)view).Text = textValue;
			else if (view is UIButton && !String.IsNullOrEmpty(textValue))
				((UIButton)view).SetTitle(textValue, UIControlState.Normal);
			// The tagged view is focused and then editing is ended, so its end-of-editing handler
			// runs.
			View.ViewWithTag((int)viewTag).BecomeFirstResponder();  
			// Since the text view is unknown, trigger EdittingEnded to make sure the server-side is updated.
			View.ViewWithTag((int)viewTag).EndEditing(true);
		}

		[Action ("showPopOver:")]
		void showPopOver(UIButton sender)
		{
	        // The wheel used depends on sender.Tag. State and bin count use a string list; the
	        // date uses a date-only range from now to six months ahead.
	        var picker = new SimplePickerView();
			if (sender.Tag == (int)InputViewTag.CustState)
			{
				picker.SetStringItems(m_session.States.ConvertAll(x => x.Description), sender.Title(UIControlState.Normal));
			}
			else if (sender.Tag == (int)InputViewTag.DateAndTime)
			{
				picker.SetDateTime(DateTime.Now, DateTime.Now.AddMonths(6), DateAndTime, true, false);
			}
			else if (sender.Tag == (int)InputViewTag.BinCount)
			{
				var stringItems = new List<string>() {"1", "2", "3", "4"};
				picker.SetStringItems(stringItems, sender.Title(UIControlState.Normal));
			}
			
			EventHandler doneHandler = (a, c) => {
				m_popOver.Dismiss(true);
                if (sender.Tag == (int)InputViewTag.CustState)
                {
                    // The state title is looked up by index in a fresh copy of the state code
                    // texts, so that list must keep the same order as the one given to the picker.
                    var stateCode = m_session.States.ConvertAll(x => x.Description);
                    sender.SetTitle(stateCode[picker.SelectedStringIndex], UIControlState.Normal);
                }
				else if (sender.Tag == (int)InputViewTag.BinCount)
				{
					sender.SetTitle(picker.SelectedString, UIControlState.Normal);
				}
			};
			EventHandler cancelHandler = (a, c) => m_popOver.Dismiss(true);
			
			picker.Done += doneHandler;
			picker.Cancelled += cancelHandler;
			
			ShowPopOver(sender, picker);			
		}
		
		/// <summary>
		/// On phone the content is shown as a form sheet inside a navigation controller, and
		/// m_popOver is not set. The Dismiss calls in the handlers use m_popOver, which is only
		/// assigned on iPad.
		/// </summary>
		void ShowPopOver(UIView button, UIViewController contentViewController)
		{
			if (UserInterfaceIdiomIsPhone)
			{
				UINavigationController navContr = new UINavigationController(contentViewController);
				navContr.ModalPresentationStyle = UIModalPresentationStyle.FormSheet;
				PresentViewController(navContr, true, null);
			}
			else
			{
				m_popOver = new UIPopoverController(contentViewController);
				// Fixed size of 320 by 320 points, anchored at the sender's frame in this view's
				// coordinates.
				m_popOver.SetPopoverContentSize(new System.Drawing.SizeF(320, 320), true);
				m_popOver.PresentFromRect(button.Frame, View, UIPopoverArrowDirection.Any, true);
			}
		}

		[Outlet]
		UIBarButtonItem btnCancel { get; set; }

		[Outlet]
		UIButton btnDateAndTime { get; set; }

		/// <summary>
		/// Back and copy buttons, hidden in the nib; the job detail screen shows the copy button
		/// and handles both when it opens the form to copy a job.
		/// </summary>
		[Outlet]
		public UIButton BackBtn { get; set; }

		[Outlet]
		public UIButton CopyButton { get; set; }

		[Outlet]
		UIButton btnFindAddrOnGoogle { get; set; }

		[Outlet]
		UIBarButtonItem btnSave { get; set; }

		[Outlet]
		UITextView instructions { get; set; }

		[Outlet]
		UILabel labBinTypeTitle { get; set; }

		[Outlet]
		UIPickerView picker { get; set; }

		[Outlet]
		UIToolbar toolBar { get; set; }

		void ReleaseDesignerOutlets()
		{
			if (btnCancel != null) {
				btnCancel.Dispose();
				btnCancel = null;
			}
			if (btnDateAndTime != null) {
				btnDateAndTime.Dispose();
				btnDateAndTime = null;
			}
			if (BackBtn != null) {
				BackBtn.Dispose();
				BackBtn = null;
			}
			if (CopyButton != null) {
				CopyButton.Dispose();
				CopyButton = null;
			}
			if (btnFindAddrOnGoogle != null) {
				btnFindAddrOnGoogle.Dispose();
				btnFindAddrOnGoogle = null;
			}
			if (btnSave != null) {
				btnSave.Dispose();
				btnSave = null;
			}
			if (instructions != null) {
				instructions.Dispose();
				instructions = null;
			}
			if (labBinTypeTitle != null) {
				labBinTypeTitle.Dispose();
				labBinTypeTitle = null;
			}
			if (picker != null) {
				picker.Dispose();
				picker = null;
			}
			if (toolBar != null) {
				toolBar.Dispose();
				toolBar = null;
			}
		}
	}

	/// <summary>
	/// Model for the picker columns on the iPad add-job screen. Each column's row 0 is a
	/// placeholder prompt.
	/// </summary>
	internal class JobDetailPickerModel : UIPickerViewModel
	{
		public enum Columns
		{
			ServiceType,
			WasteType,
			BinType,
			BinCount,
			ColumnCount
		}

		// For each column (e.g. service type, waste type etc), a list of items available.
		private List<string>[] m_items;

		// Currently selected row for each column.
		private int[] m_selectedRow;

		// Component width for each column.
		private int[] m_compWidth;

		/**
		 * Initialise the lists of items in the picker's columns.
		 */
		public JobDetailPickerModel(Job job, List<string> serviceTypes, List<string> wasteTypes,
			List<string> binTypes)
		{
			// All three arrays are sized by ColumnCount, so a new column must go before
			// ColumnCount in the enum.
			m_items = new List<string>[(int)Columns.ColumnCount];
			m_selectedRow = new int[(int)Columns.ColumnCount];
			m_compWidth = new int[(int)Columns.ColumnCount];
			m_items[(int)Columns.ServiceType] = serviceTypes;
			// This overwrites element 0 of the list passed in, so the caller's list is changed.
			// Each list must have at least one item, or this indexing throws.
			m_items[(int)Columns.ServiceType][0] =  "-- Please choose Service Type --";
			m_selectedRow[(int)Columns.ServiceType] = 0;
			m_items[(int)Columns.WasteType] = wasteTypes;
			m_items[(int)Columns.WasteType][0] =  "-- Please choose Waste Type --";
			m_selectedRow[(int)Columns.WasteType] = 0;
			m_items[(int)Columns.BinType] = binTypes;
			m_items[(int)Columns.BinType][0] =  "-- Please choose Bin Type --";
			m_selectedRow[(int)Columns.BinType] = 0;
			// The BinCount column has no items, so SelectedBinCount throws if a row other than 0
			// is recorded for it.
			m_items[(int)Columns.BinCount] = null;

			m_compWidth[(int)Columns.ServiceType] = 150;
			m_compWidth[(int)Columns.WasteType] = 250;
			m_compWidth[(int)Columns.BinType] = 150;
			m_compWidth[(int)Columns.BinCount] = 100;
		}
		
		/// <summary>
		/// A wheel a column; the bin count column has no rows (its button gives the count).
		/// </summary>
		public override nint GetComponentCount(UIPickerView picker)
		{
			return (int)Columns.ColumnCount;
		}

		public override nint GetRowsInComponent(UIPickerView picker, nint component)
		{
			return m_items[(int)component] == null ? 0 : m_items[(int)component].Count;
		}

		public override string GetTitle(UIPickerView picker, nint row, nint component)
		{
			return m_items[(int)component][(int)row];
		}

		public override nfloat GetComponentWidth(UIPickerView picker, nint component)
		{
			return m_compWidth[(int)component];
		}

		/**
		 * Event handler for when a row in the picker is selected/clicked.
		 */
		public override void Selected(UIPickerView picker, nint row, nint component)
		{
			// Only records the row number; the row's text is not looked at here.
			m_selectedRow[(int)component] = (int)row;
		}

		/**
		 * Get the selected service type index. Maps directly to the index in the picker.
		 */
		public int SelectedServiceType { get { return m_selectedRow[(int)Columns.ServiceType]; } }

		/**
		 * Get the selected waste type index. Maps directly to the index in the picker.
		 */
		public int SelectedWasteType { get { return m_selectedRow[(int)Columns.WasteType]; } }

		/**
		 * Get the selected bin type index. Maps directly to the index in the picker.
		 */
		public int SelectedBinType { get { return m_selectedRow[(int)Columns.BinType]; } }
		
		/**
		 * Get the selected bin count.
		 */
		public int SelectedBinCount
		{
			get
			{
				int selected = m_selectedRow[(int)Columns.BinCount];
				// Row 0 gives -1 for "not chosen". Any other row is parsed as an integer from its
				// text.
				return selected == 0 ? -1 : Int32.Parse(m_items[(int)Columns.BinCount][selected]);
			}
		}
	}
}
