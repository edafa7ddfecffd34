/*
 * Builds an iPhone form for entering a new job: a navigation controller whose only page is a
 * MonoTouch.Dialog DialogViewController with Save and Cancel buttons. The Session setter fills the
 * service, waste, bin type and bin count pickers from the session's code lists, fetching those
 * lists first when they are missing. UpdateView copies the current picker choices into static
 * fields that every instance shares, so the next form opens with the same choices. Save checks the
 * scheduled date, builds a Job, looks up the address, and only when a place is found adds the job
 * and raises Saved, which closes the form. Session must be set before CopyFromJob or Save, since
 * both read its lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Foundation;
using UIKit;
using MonoTouch.Dialog;
using Dalvaria.WasteOnBoard.Model;
using CoreGraphics;

namespace WasteOnBoard
{
    public partial class AddJobIPhoneViewController : UINavigationController
    {
		private const string ViewName = "Iphone-AddJob";
        /// <summary>
        /// Holds the chosen ServiceType object itself, while the waste and bin fields below hold
        /// Ids.
        /// </summary>
        private static ServiceType _lastSelectedServiceTypeId = null;
		private static string _lastSelectedWasteTypeId = null;
		private static string _lastSelectedBinTypeId = null;
        /// <summary>
        /// Starts at 1, so the first form preselects a count of 1 when the service types offer it.
        /// </summary>
        private static int _lastSelectedBinCount = 1;

        private RootElement _rootElement;
        private DialogViewController _rootVC;
        private Session m_session;

        private EntryElement eleCustName;
        private EntryElement elemAddress;
        private EntryElement elemSuburb;
        private EntryElement elemPostCode;
        private EntryElement elemState;
        private EntryElement elemContact;
        private EntryElement elemPhone;
        private RootElement elemServiceType;
        private RootElement elemWasteType;
        private RootElement elemBinType;
        private RootElement elemBinCount;
        private DateElement elemScheduledDate;
        private TimeElement elemScheduledTime;
        private EntryElement elemInstruction;
        
        /// <summary>
        /// No nib is used; Initialize builds the whole form in code.
        /// </summary>
        public AddJobIPhoneViewController ():base ()
        {
            Initialize();
        }

        void Initialize()
        {
            base.NavigationBar.TintColor = UIColor.Gray;

            //Make the UI
            _rootElement = new RootElement("Job Details") {
                new Section(){
                    (eleCustName = new EntryElement("Customer Name", "required", "")),
                    (elemAddress = new EntryElement("Address", "required", "")),
                    (elemSuburb = new EntryElement("Suburb", "required", "")),
                    (elemPostCode = new EntryElement("Postcode", "required", "")),
                    (elemState = new EntryElement("State", "", "")),

                    (elemContact = new EntryElement("Contact Name", "optional", "")),
                    (elemPhone = new EntryElement("Phone Number", "optional", "")),

                    (elemServiceType = new RootElement("Service Type", new RadioGroup(0))
                     {
                        new Section()
                        {
                            (new RadioElement("Bin Only")),
                            (new RadioElement("Waste Only")),
                            (new RadioElement("Bin & Waste"))
                        }
                    }),

                    (elemWasteType = new RootElement("Waste Type")
                     {
                        new Section()
                        {
                            (new RadioElement("Waste Type One")),
                            (new RadioElement("Waste Type Two"))
                        }
                    }),

                    (elemBinType = new RootElement("Bin Type")
                     {
                        new Section()
                        {
                            (new RadioElement("Bin One")),
                            (new RadioElement("Bin Two"))
                        }
                    }),

                    (elemBinCount = new RootElement("Bin Count")
                     {
                        new Section()
                        {
                            (new RadioElement("0")),
                            (new RadioElement("1")),
                            (new RadioElement("2")),
                            (new RadioElement("3")),
                            (new RadioElement("4")),
                            (new RadioElement("5"))
                        }
                    }),

                    (elemScheduledDate = new DateElement("Scheduled Date", DateTime.Today)),
                    (elemScheduledTime = new TimeElement("Scheduled Time", DateTime.Now)),
                    (elemInstruction = new EntryElement("Remarks", "optional", "", true, true))
                },

            };

            //Add the button
            UIBarButtonItem btnSave = new UIBarButtonItem("Save", UIBarButtonItemStyle.Plain, HandleBtnSaveClicked); 
            // Cancel raises Cancelled, which always has at least the dismiss handler added below.
            UIBarButtonItem btnCancel = new UIBarButtonItem(UIBarButtonSystemItem.Cancel);
            btnCancel.Clicked += (object a, EventArgs c) => {
                if(Cancelled != null)
                    Cancelled(this, EventArgs.Empty);
            };

            // The form closes once its job is added, or on Cancel.
            Saved += (sender, e) => DismissViewController(true, null);
            // These handlers are added first, so when the event fires the form is dismissed before
            // any handler a caller adds later runs.
            Cancelled += (sender, e) => DismissViewController(true, null);

            // The buttons go on the dialog's own navigation item, because the dialog is the page
            // this navigation controller shows.
            _rootVC = new DialogViewController(_rootElement);
            _rootVC.NavigationItem.RightBarButtonItem = btnSave;
            _rootVC.NavigationItem.LeftBarButtonItem = btnCancel;
            
            ((EntryElement)_rootElement.Sections[0].Elements[0]).KeyboardType = UIKeyboardType.Default;

			// Pushed without animation, so the dialog is the root page when the form first
			// appears.
			PushViewController(_rootVC, false);
        }

        /// <summary>
        /// The getter is private, so only this form reads the session. Setting it rebuilds every
        /// picker from the session's lists.
        /// </summary>
        public Session Session
        {
            private get { return m_session; }
            set
            {   
                m_session = value;
                // The code lists the choices come from are fetched first when the session lacks them.
                if (value.ServiceTypes == null || value.WasteTypes == null || value.BinTypes == null)
                {
                    // The callback comes back on the main thread and sets Session again only when
                    // all three lists have arrived, so retrieval is not repeated without end.
                    value.RetrieveCodes(() => InvokeOnMainThread(() => { if (value.ServiceTypes != null && value.WasteTypes != null && value.BinTypes != null) Session = value; }));
                    // Until the codes arrive, the pickers keep the placeholder choices built in
                    // Initialize.
                    return;
                }
                // The bin choices are the session's bin types; UpdateView indexes the same list.
                IEnumerable<Code> codes = value.BinTypes;

                // The service choices are the session's service types, which UpdateView indexes.
                ((RootElement)elemServiceType).Section.Clear();
                ((RootElement)elemServiceType).Group = new RadioGroup(0);
                // Radio elements are added in list order, so radio index i is ServiceTypes[i]. The
                // last choice is matched with ==, not by Id as the other pickers are.
                value.ServiceTypes.ForEach(x => ((RootElement)elemServiceType).Section.Add(new RadioElement(x.Description)));
                ((RadioGroup)((RootElement)elemServiceType).Group).Selected = Session.ServiceTypes.FindIndex (x => x == _lastSelectedServiceTypeId);
                ((RootElement)elemServiceType).Summary = ()=>_lastSelectedServiceTypeId == null ? "" : _lastSelectedServiceTypeId.Description;

                ((RootElement)elemWasteType).Section.Clear();
                ((RootElement)elemWasteType).Group = new RadioGroup(0);
                // Waste choices are rebuilt from the first waste list, and the choice is later
                // read back by index into that same list.
                value.WasteTypes.ForEach(x => ((RootElement)elemWasteType).Section.Add(new RadioElement(x.Description)));
                ((RadioGroup)((RootElement)elemWasteType).Group).Selected = Session.WasteTypes.FindIndex (x => x.Id == _lastSelectedWasteTypeId);
                ((RootElement)elemWasteType).Summary = ()=>RefCodeHelper.FindCodeAsString(Session.WasteTypes, _lastSelectedWasteTypeId);

                ((RootElement)elemBinType).Section.Clear();
                ((RootElement)elemBinType).Group = new RadioGroup(0);
                // Radio index i matches BinTypes[i], the same list UpdateView and Save index into.
                codes.ToList().ForEach(x => ((RootElement)elemBinType).Section.Add(new RadioElement(x.Description)));
                ((RadioGroup)((RootElement)elemBinType).Group).Selected = codes.ToList().FindIndex (x => x.Id == _lastSelectedBinTypeId);
                ((RootElement)elemBinType).Summary = ()=>RefCodeHelper.FindCodeAsString (Session.BinTypes, _lastSelectedBinTypeId);

                ((RootElement)elemBinCount).Section.Clear();
                ((RootElement)elemBinCount).Group = new RadioGroup(0);
                // Used as a sorted set of counts; the bool values are never read.
                SortedDictionary<int, bool> availableBinCounts = new SortedDictionary<int, bool>();
                
                // Bin counts are the distinct counts of 1 or more found in the service list,
                // sorted ascending; for counts 2, 1, 2 the picker shows 1 and 2.
                value.ServiceTypes.ForEach(x => { if(x.BinCount >= 1) availableBinCounts[x.BinCount] = true;});
                
                // Keys come out in ascending order, which gives each radio element its index. If
                // the last count is not among them, for example 1 when the counts are 2 and 3, the
                // selection becomes -1.
                foreach(KeyValuePair<int, bool> k in availableBinCounts)
                {
                    ((RootElement)elemBinCount).Section.Add(new RadioElement(k.Key.ToString()));
                }
                    
                ((RadioGroup)((RootElement)elemBinCount).Group).Selected = availableBinCounts.Keys.ToList().FindIndex (x => x == _lastSelectedBinCount);
                ((RootElement)elemBinCount).Summary = ()=>_lastSelectedBinCount.ToString();
            }
        }

        /// <summary>
        /// Fills the text, date and time fields from an existing job. It leaves the pickers as they
        /// are, then stores their current choices through UpdateView.
        /// </summary>
        public Job CopyFromJob
        {
            set
            {
                eleCustName.Value = value.CustName;
                elemContact.Value = value.CallInContact;
                elemAddress.Value = value.CustAddress1;
                elemSuburb.Value = value.CustCity;
                elemPostCode.Value = value.CustZip;
                elemState.Value = value.CustState;
                elemPhone.Value = value.CallInPhone;
                elemInstruction.Value = value.Description;
                // The same scheduled value feeds both the date and the time element. A job with no
                // date gets now for both.
                elemScheduledDate.DateValue = value.ScheduledDate.GetValueOrDefault(DateTime.Now);
                elemScheduledTime.DateValue = value.ScheduledDate.GetValueOrDefault(DateTime.Now);
                UpdateView ();
            }
        }
		
        public event EventHandler Cancelled;

        public event EventHandler Saved;

        /// <summary>
        /// Reads each picker's selected index back into the static last-selected fields. It also
        /// rewires each summary to show the live selection. A picker at -1 leaves its static field
        /// unchanged.
        /// </summary>
        private void UpdateView()
        {
            // Every branch indexes the session's lists, so Session must already be set.
            if (((RadioGroup)((RootElement)elemServiceType).Group).Selected != -1)
            {
                // Session statics carry the last choices over to the next form.
                _lastSelectedServiceTypeId = Session.ServiceTypes[((RadioGroup)((RootElement)elemServiceType).Group).Selected];
                ((RootElement)elemServiceType).Summary = ()=>Session.ServiceTypes[((RadioGroup)((RootElement)elemServiceType).Group).Selected].Description;
            }

            if (((RadioGroup)((RootElement)elemWasteType).Group).Selected != -1)
            {
                // Only the Id is kept, and the Session setter later looks it up again by Id.
                _lastSelectedWasteTypeId = Session.WasteTypes[((RadioGroup)((RootElement)elemWasteType).Group).Selected].Id;
                ((RootElement)elemWasteType).Summary = ()=>Session.WasteTypes[((RadioGroup)((RootElement)elemWasteType).Group).Selected].ToString();
            }

            if (((RadioGroup)((RootElement)elemBinType).Group).Selected != -1)
            {
                IEnumerable<Code> codes = Session.BinTypes;

                // Indexes the same list the radio elements were built from, so the service type
                // has to be settled first.
                _lastSelectedBinTypeId = codes.ToList()[((RadioGroup)((RootElement)elemBinType).Group).Selected].Id;
                ((RootElement)elemBinType).Summary = ()=>Session.BinTypes[((RadioGroup)((RootElement)elemBinType).Group).Selected].ToString();
            }

            if (((RadioGroup)((RootElement)elemBinCount).Group).Selected != -1)
            {
                SortedDictionary<int, bool> availableBinCounts = new SortedDictionary<int, bool>();
                
                Session.ServiceTypes.ForEach(x => 
                    { if(x.BinCount >= 1) availableBinCounts[x.BinCount] = true;});
                // The selected radio index maps back to a count through the same sorted key list
                // that built the radio elements.
                _lastSelectedBinCount = availableBinCounts.Keys.ToList()[((RadioGroup)((RootElement)elemBinCount).Group).Selected];

                ((RootElement)elemBinCount).Summary = ()=>_lastSelectedBinCount.ToString();
            }
        }

        /// <summary>
        /// Runs in this order: UpdateView, the time checks, filling in missing dates, the
        /// not-before-today check, building the job, then the address lookup.
        /// </summary>
        void HandleBtnSaveClicked(object sender, EventArgs e)
        {
            // The choices made go into the last-selected values the job is built from.
            UpdateView();

            // The hour and minute checks can never fail, since DateTime already keeps hours in 0
            // to 23 and minutes in 0 to 59.
            if (elemScheduledTime.DateValue.Hour > 23 || elemScheduledTime.DateValue.Hour < 00)
            {
                AppDelegateCommon.SharedInstance.ShowAlert (new Dalvaria.WasteOnBoard.Model.AlertViewModel("OK") { Title = "Error", Message = "Please enter hours in the range '0' to '23'" });
                return;
            }
            if (elemScheduledTime.DateValue.Minute > 59 || elemScheduledTime.DateValue.Minute < 00)
            {
                AppDelegateCommon.SharedInstance.ShowAlert (new Dalvaria.WasteOnBoard.Model.AlertViewModel("OK") { Title = "Error", Message = "Please enter minutes in the range '0' to '59'" });
                return;
            }
            
            // add missing date
            DateTime noDate = new DateTime(1753, 1, 1);
            // Read once, so the missing-date defaults and today's midnight use the same instant.
            DateTime now = DateTime.Now;
            // A field holding 1 Jan 1753 counts as having no date and is set to now.
            if(elemScheduledDate.DateValue == noDate)
            {
                elemScheduledDate.DateValue = now;
            }
            if(elemScheduledTime.DateValue == noDate)
            {
                elemScheduledTime.DateValue = now;
            }
            
            // scheduled date must not be before today
            DateTime dt = new DateTime(elemScheduledDate.DateValue.Year, elemScheduledDate.DateValue.Month, elemScheduledDate.DateValue.Day,
                                elemScheduledTime.DateValue.Hour, elemScheduledTime.DateValue.Minute, 0);
            // The date part comes from the date element and the hour and minute from the time
            // element, with seconds set to 0. For example, 5 March with 14:37:42 becomes 5 March
            // 14:37:00.
            DateTime todayMidnight = new DateTime(now.Year, now.Month, now.Day, 0,  0, 0);

            AlertViewModel alertViewModel = new AlertViewModel();

            // Any time today passes; only dates before midnight today are turned away.
            if(dt < todayMidnight)
            {
                alertViewModel.Title = "Warning";
                alertViewModel.Message = "Scheduled date should be after Today";
                alertViewModel.CancelButton.Title = "OK";
                AppDelegateCommon.SharedInstance.ShowAlert(alertViewModel);
                return;
            }

            // The fields map as follows: Suburb goes to CustCity, Postcode to CustZip, Contact
            // Name to CallInContact and Remarks to Description.
            Job newJob = new Job ();
			
			newJob.CustName = eleCustName.Value;
			newJob.CustAddress1 = elemAddress.Value;
			newJob.CustCity = elemSuburb.Value;
			newJob.CustZip = elemPostCode.Value;
			newJob.CallInPhone = elemPhone.Value;
            newJob.CallInContact = elemContact.Value;
			newJob.CustState = elemState.Value;
			newJob.ScheduledDate = dt;
			newJob.Description = elemInstruction.Value;
            
            var wasteCodes = Session.WasteTypes;
            // A list with nothing chosen (index -1) leaves its code unset, as the service type is.
            var wasteIndex = ((RadioGroup)((RootElement)elemWasteType).Group).Selected;
            // A null list or index -1 gives null. Otherwise index i is the Id of WasteTypes[i],
            // matching how the Session setter built the radio elements.
            newJob.WasteType = (wasteCodes == null || wasteIndex < 0 ? null : wasteCodes [wasteIndex].Id);
            
            var codes = Session.BinTypes;
            var binIndex = ((RadioGroup)((RootElement)elemBinType).Group).Selected;
            newJob.ContainerType = (codes == null || binIndex < 0 ? null : codes [binIndex].Id);
            // The count comes from the static field UpdateView just set. When no count was picked,
            // it keeps the previous value, starting at 1.
            newJob.ContainersToService = _lastSelectedBinCount;
            
            // The ServiceType object stored by UpdateView, or the one carried over from an earlier
            // form when nothing is selected now.
            newJob.ServiceType = _lastSelectedServiceTypeId;

            // The address is looked up first: its place gives the job's coordinates, an address
            // not found is said and the form stays. The job is stored before Saved fires, so the
            // listener can close this form.
            var finder = new Dalvaria.WasteOnBoard.Util.Geocoder.PlaceFinder();
            // The handler runs when the finder reports a result. A null result, a status other
            // than Ok, or an empty result list all give no place.
            finder.SearchResultUpdated += (s, a) => {
                var place = finder.SearchResult == null || finder.SearchResult.Status != Artem.Google.Net.GeoStatus.Ok ? null : finder.SearchResult.Results.FirstOrDefault();
                if (place == null)
                {
                    AppDelegateCommon.SharedInstance.ShowAlert(TextConstants.GetText("Find address"), TextConstants.GetText("Address not found."), TextConstants.GetText("OK"));
                    // Nothing is added and Saved is not raised, so the form stays open. Another
                    // Save starts a new lookup with a new finder.
                    return;
                }
                // The first result's location becomes the job's coordinates.
                newJob.GeoLatitude = place.Location.Latitude;
                newJob.GeoLongitude = place.Location.Longitude;
                IAuditProvider.SharedInstance.AddJob (newJob);
                
                if(Saved != null)
                    Saved (this, EventArgs.Empty);
            };
            // The query is the address, suburb and state joined by ", ". The postcode is not part
            // of it.
            finder.Search(newJob.CustAddress1 + ", " + newJob.CustCity + ", " + newJob.CustState);
        }
        
        #region UIViewController
        public override void DidReceiveMemoryWarning ()
        {
            // Releases the view if it doesn't have a superview.
            base.DidReceiveMemoryWarning ();
        }

        public override void ViewDidLoad ()
        {

            base.ViewDidLoad ();

        }

        public override void ViewDidUnload ()
        {
            base.ViewDidUnload ();
            
            ReleaseDesignerOutlets ();
        }
        #endregion

        private void ReleaseDesignerOutlets ()
        {
        }
    }
}
