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
        private static ServiceType _lastSelectedServiceTypeId = ServiceType.Undefined;
		private static string _lastSelectedWasteTypeId = null;
		private static string _lastSelectedBinTypeId = null;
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
        
        public AddJobIPhoneViewController ():base (new UINavigationBar (), null)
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
            UIBarButtonItem btnCancel = new UIBarButtonItem(UIBarButtonSystemItem.Cancel);
            btnCancel.Clicked += (object a, EventArgs c) => {
                if(Cancelled != null)
                    Cancelled(this, EventArgs.Empty);
            };

            _rootVC = new DialogViewController(_rootElement);
            _rootVC.NavigationItem.RightBarButtonItem = btnSave;
            _rootVC.NavigationItem.LeftBarButtonItem = btnCancel;
            
            ((EntryElement)_rootElement.Sections[0].Elements[0]).KeyboardType = UIKeyboardType.Default;

			PushViewController(_rootVC, false);
        }

        public Session Session
        {
            private get { return m_session; }
            set
            {   
                m_session = value;
                // Bin & Waste offers the session's effective bin types, and every other service
                // type offers the first service list; UpdateView must choose the same list so
                // indexes line up.
                IEnumerable<Code> codes = _lastSelectedServiceTypeId == ServiceType.BinAndWaste ? value.EffectiveBinTypes : value.Refcodes.ServiceLists[0].Items;

                ((RadioGroup)((RootElement)elemServiceType).Group).Selected = Session.Refcodes.ServiceLists[0].ItemsArray.ToList().FindIndex (x => x.Code == _lastSelectedServiceTypeId);
                ((RootElement)elemServiceType).Summary = ()=>_lastSelectedServiceTypeId.ToString();

                ((RootElement)elemWasteType).Section.Clear();
                ((RootElement)elemWasteType).Group = new RadioGroup(0);
                // Waste choices are rebuilt from the first waste list, and the choice is later
                // read back by index into that same list.
                value.Refcodes.WasteLists[0].Items.ForEach(x => ((RootElement)elemWasteType).Section.Add(new RadioElement(x.Description)));
                ((RadioGroup)((RootElement)elemWasteType).Group).Selected = Session.Refcodes.WasteLists[0].ItemsArray.ToList().FindIndex (x => x.Code == _lastSelectedWasteTypeId);
                ((RootElement)elemWasteType).Summary = ()=>RefCodeHelper.FindCodeAsString(Session.Refcodes.WasteLists[0].Items, _lastSelectedWasteTypeId);

                ((RootElement)elemBinType).Section.Clear();
                ((RootElement)elemBinType).Group = new RadioGroup(0);
                codes.ToList().ForEach(x => ((RootElement)elemBinType).Section.Add(new RadioElement(x.Description)));
                ((RadioGroup)((RootElement)elemBinType).Group).Selected = codes.ToList().FindIndex (x => x.Code == _lastSelectedBinTypeId);
                ((RootElement)elemBinType).Summary = ()=>RefCodeHelper.FindCodeAsString (Session.Refcodes.ServiceLists [0].Items, _lastSelectedBinTypeId);

                ((RootElement)elemBinCount).Section.Clear();
                ((RootElement)elemBinCount).Group = new RadioGroup(0);
                SortedDictionary<int, bool> availableBinCounts = new SortedDictionary<int, bool>();
                
                // Bin counts are the distinct counts of 1 or more found in the service list,
                // sorted ascending; for counts 2, 1, 2 the picker shows 1 and 2.
                value.Refcodes.ServiceLists[0].Items.ToList().ForEach(x => { if(x.BinCount >= 1) availableBinCounts[x.BinCount] = true;});
                
                foreach(KeyValuePair<int, bool> k in availableBinCounts)
                {
                    ((RootElement)elemBinCount).Section.Add(new RadioElement(k.Key.ToString()));
                }
                    
                ((RadioGroup)((RootElement)elemBinCount).Group).Selected = availableBinCounts.Keys.ToList().FindIndex (x => x == _lastSelectedBinCount);
                ((RootElement)elemBinCount).Summary = ()=>_lastSelectedBinCount.ToString();
            }
        }

        public Job CopyFromJob
        {
            set
            {
                eleCustName.Value = value.Location.CustomerName;
                elemContact.Value = value.Location.ContactName;
                elemAddress.Value = value.Location.Address;
                elemSuburb.Value = value.Location.Place;
                elemPostCode.Value = value.Location.PostCode;
                elemState.Value = value.Location.State;
                elemPhone.Value = value.Location.PhoneNum;
                elemInstruction.Value = value.Remarks;
                elemScheduledDate.DateValue = value.Date;
                elemScheduledTime.DateValue = value.Date;
                UpdateView ();
            }
        }
		
        public event EventHandler Cancelled;

        public event EventHandler Saved;

        private void UpdateView()
        {
            if (((RadioGroup)((RootElement)elemServiceType).Group).Selected != -1)
            {
                // Session statics carry the last choices over to the next form.
                _lastSelectedServiceTypeId = Session.Refcodes.ServiceLists[0].Items[((RadioGroup)((RootElement)elemServiceType).Group).Selected].Code;
                ((RootElement)elemServiceType).Summary = ()=>Session.Refcodes.ServiceLists[0].Items[((RadioGroup)((RootElement)elemServiceType).Group).Selected].ToString();
            }

            if (((RadioGroup)((RootElement)elemWasteType).Group).Selected != -1)
            {
                _lastSelectedWasteTypeId = Session.Refcodes.WasteLists[0].Items[((RadioGroup)((RootElement)elemWasteType).Group).Selected].Code;
                ((RootElement)elemWasteType).Summary = ()=>Session.Refcodes.WasteLists[0].Items[((RadioGroup)((RootElement)elemWasteType).Group).Selected].ToString();
            }

            if (((RadioGroup)((RootElement)elemBinType).Group).Selected != -1)
            {
                IEnumerable<Code> codes = _lastSelectedServiceTypeId == ServiceType.BinAndWaste ? Session.EffectiveBinTypes : Session.Refcodes.ServiceLists[0].Items;

                // Indexes the same list the radio elements were built from, so the service type
                // has to be settled first.
                _lastSelectedBinTypeId = codes.ToList()[((RadioGroup)((RootElement)elemBinType).Group).Selected].Code;
                ((RootElement)elemBinType).Summary = ()=>Session.Refcodes.ServiceLists[0].Items[((RadioGroup)((RootElement)elemBinType).Group).Selected].ToString();
            }

            if (((RadioGroup)((RootElement)elemBinCount).Group).Selected != -1)
            {
                SortedDictionary<int, bool> availableBinCounts = new SortedDictionary<int, bool>();
                
                Session.Refcodes.ServiceLists[0].Items.ToList().ForEach(x => 
                    { if(x.BinCount >= 1) availableBinCounts[x.BinCount] = true;});
                // The selected radio index maps back to a count through the same sorted key list
                // that built the radio elements.
                _lastSelectedBinCount = availableBinCounts.Keys.ToList()[((RadioGroup)((RootElement)elemBinCount).Group).Selected];

                ((RootElement)elemBinCount).Summary = ()=>_lastSelectedBinCount.ToString();
            }
        }

        void HandleBtnSaveClicked(object sender, EventArgs e)
        {
            // The hour and minute checks can never fail, since DateTime already keeps hours in 0
            // to 23 and minutes in 0 to 59.
            if (elemScheduledTime.DateValue.Hour > 23 || elemScheduledTime.DateValue.Hour < 00)
            {
                AppDelegateCommon.SharedInstance.ShowAlert (new Dalvaria.WasteOnBoard.Model.AlertViewModel() { Title = "Error", Message = "Please enter hours in the range '0' to '23'", OK = "OK" });
                return;
            }
            if (elemScheduledTime.DateValue.Minute > 59 || elemScheduledTime.DateValue.Minute < 00)
            {
                AppDelegateCommon.SharedInstance.ShowAlert (new Dalvaria.WasteOnBoard.Model.AlertViewModel() { Title = "Error", Message = "Please enter minutes in the range '0' to '59'", OK = "OK" });
                return;
            }
            
            // add missing date
            DateTime noDate = new DateTime(1753, 1, 1);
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
            DateTime todayMidnight = new DateTime(now.Year, now.Month, now.Day, 0,  0, 0);

            AlertViewModel alertViewModel = new AlertViewModel();

            // Any time today passes; only dates before midnight today are turned away.
            if(dt < todayMidnight)
            {
                alertViewModel.Title = "Warning";
                alertViewModel.Message = "Scheduled date should be after Today";
                alertViewModel.OK = "OK";
                AppDelegateCommon.SharedInstance.ShowAlert(alertViewModel);
                return;
            }

            NewJob newJob = new NewJob ();
			
			newJob.CustomerName = eleCustName.Value;
			newJob.Address = elemAddress.Value;
			newJob.Suburb = elemSuburb.Value;
			newJob.PostCode = elemPostCode.Value;
			newJob.PhoneNum = elemPhone.Value;
            newJob.ContactName = elemContact.Value;
			newJob.State = elemState.Value;
			newJob.ScheduledDate = dt;
			newJob.Remarks = elemInstruction.Value;
            
            var wasteCodes = (Session.Refcodes == null || Session.Refcodes.WasteLists == null) ? 
                    null : Session.Refcodes.WasteLists[0];
            // A waste index of -1 throws here, because an item must be selected in each list
            // before saving.
            newJob.WasteCode = (wasteCodes == null ? null : wasteCodes.Items [((RadioGroup)((RootElement)elemWasteType).Group).Selected]);
            
            var codes = (Session.Refcodes == null || Session.Refcodes.ServiceLists == null) ?
                                null : Session.Refcodes.ServiceLists[0];
            // The bin type is read by index from the first service list, even when it was picked
            // from the effective bin types.
            newJob.BinType = (codes == null ? null : codes.Items [((RadioGroup)((RootElement)elemBinType).Group).Selected]);
            newJob.BinCount = _lastSelectedBinCount;
            
            newJob.ServiceType = _lastSelectedServiceTypeId;

            // The job is stored before Saved fires, so the listener can close this form.
            IAuditProvider.SharedInstance.AddJob (newJob);
                
            if(Saved != null)
				Saved (this, EventArgs.Empty);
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
