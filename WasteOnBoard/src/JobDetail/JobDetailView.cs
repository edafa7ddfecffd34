/*
 * Shows one job's detail screen on both iPad and iPhone. The screen is a table whose section
 * indices come from the nested TableViewSource.Sections enum, with a header view, a toolbar and a
 * job operation panel. The Job and Session setters swap event subscriptions. Changes to the job's
 * related jobs, online attachments and logs, and to the session's jobs, tip records and total
 * weight, then reload single rows or, through UpdateView, the whole table. ViewWillAppear adds the
 * scale, config and login handlers and ViewWillDisappear removes them. Button actions run job
 * state changes through TryJobOperation, which turns an ArgumentException into a message shown in
 * a progress HUD. The device idiom decides whether pickers open in a popover kept in m_popOver
 * (iPad) or as modal screens (iPhone).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using BigTed;
using CoreGraphics;
using EventKit;
using EventKitUI;
using Foundation;
using GoogleAnalytics.iOS;
using MessageUI;
using UIKit;
using Dalvaria.WasteOnBoard.DataAccess;
using WasteOnBoard.JobDetail.BinContent;
using WasteOnBoard.JobDetail.Liquid;
using WasteOnBoard.JobDetail.MessageBox;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.UILib.TruckList;
using Dalvaria.WasteOnBoard.Model.Liquid;
using Dalvaria.WasteOnBoard.Model.Config;
using WasteOnBoard.Tip;
using Dalvaria.WasteOnBoard.Util;
using WeighingDevice = Dalvaria.WasteOnBoard.Util.WeighingDevice;
using UIImage = UIKit.UIImage;
using UILabel = UIKit.UILabel;
using System.Runtime.CompilerServices;
using WasteOnBoard.BinSerialTracking;

namespace WasteOnBoard.JobDetail
{
	[Register ("JobDetailView")]
	public partial class JobDetailView : UIViewController
	{
		private const string ViewName = "JobDetail";
		private const string ActionStart = "Start";
		private const string ActionEnd = "End";
		private const string ActionPauze = "Pauze";
        private const string ActionGotoNav = "Nav";
        private const string ActionEditCustomer = "Edit Customer";
	    private const string AlertNoSms = "No SMS";
        /// <summary>
        /// Navigation controller built on iPhone by OnGetTrucksInGroupsCompleted to hold the truck
        /// list. It stays null until the first iPhone reassign, which is why reassignJob reaches it
        /// through the null-conditional operator.
        /// </summary>
        private UINavigationController m_truckListNav;

		static string LogSource = null;
		/// <summary>
		/// Created in ViewDidLoad, which also asks for calendar access; ShowCalendar builds new
		/// calendar events from this store.
		/// </summary>
		private EKEventStore m_eventStore;
		/// <summary>
		/// Set only while the system event editor is shown. HandleEventStoreNotification does
		/// nothing while it is null, and HandleEventEditorCompleted clears it again.
		/// </summary>
		private EKEventEditViewController m_eventEditor;
		/// <summary>
		/// The iPad popover that is open, either the truck list or the calendar, or null when none
		/// is open. Its DidDismiss handlers and DismissPopOverOrModalView both reset it to null,
		/// and ShowCalendar treats a non-null value as a request to close.
		/// </summary>
		private UIPopoverController m_popOver;
		
		#region Visual Controls
		
		/// <summary>
		/// Outlets are connected from the interface file. Many come in pairs, a plain one for iPad
		/// and one ending in IPhone, and UpdateActionButtons sets both members of a pair at once.
		/// ReleaseDesignerOutlets disposes the outlets it lists and sets them to null.
		/// </summary>
		[Outlet] private UILabel siteName { get; set; }
        [Outlet] private UITableView tableView { get; set; }
        [Outlet] private UITableViewCell cellDirection { get; set; }
        [Outlet] private UITableViewCell cellGeneralInfo { get; set; }
        [Outlet] private UITableViewCell cellPictures { get; set; }
        [Outlet] private UITableViewCell cellTime { get; set; }
        [Outlet] private UILabel jobTitle { get; set; }
        [Outlet] private UILabel docketNum { get; set; }
        [Outlet] private UILabel jobDate { get; set; }
        [Outlet] private UILabel jobTime { get; set; }
        [Outlet] private UILabel contactName { get; set; }
        [Outlet] private UILabel labContainterAttributes { get; set; }
        /// <summary>
        /// On iPad, ShowJobOperationPanel shows this panel and hides the toolbar, or the reverse,
        /// and moves the panel to the front or back of its superview to match.
        /// </summary>
        [Outlet] private UIView viewJobOperation { get; set; }
        [Outlet] private UILabel addrLine1 { get; set; }
        [Outlet] private UILabel labJobNum { get; set; }
        [Outlet] private UILabel jobRouteLineNum { get; set; }
        [Outlet] private UIImageView imgJobOperationIcon { get; set; }
        [Outlet] private UILabel wasteType { get; set; }
        [Outlet] private UILabel serviceDesc { get; set; }
        [Outlet] private UILabel lastUpdatedTime { get; set; }
        [Outlet] private UILabel direction { get; set; }
        [Outlet] private UILabel jobStatusDesc { get; set; }
        [Outlet] private UIImageView jobStatusIcon { get; set; }
        [Outlet] private UIImageView jobStatusIcon2 { get; set; }
        [Outlet] private UILabel jobNum { get; set; }
        [Outlet] private UIButton btnRejectOperation { get; set; }
        [Outlet] private UIButton btnAcceptOperation { get; set; }
        [Outlet] private UILabel jobStatusDescIPhone { get; set; }
        [Outlet] private UIImageView jobStatusIconIPhone { get; set; }
        [Outlet] private UIButton btnComplete { get; set; }
        [Outlet] private UIButton btnCompleteIPhone { get; set; }
        [Outlet] private UIButton btnFail { get; set; }
        [Outlet] private UIButton btnFailIPhone { get; set; }
        [Outlet] private UIButton btnResetToUncompleted { get; set; }
        [Outlet] private UIButton btnResetToUncompletedIPhone { get; set; }
        [Outlet] private UIButton btnReassignIPhone { get; set; }
        [Outlet] private UILabel jobTitleIPhone { get; set; }
        [Outlet] private UILabel labContactPhone2 { get; set; }
        [Outlet] private UILabel labJobOperationPrompt { get; set; }
        [Outlet] private UIButton btnSendSms { get; set; }
	    /// <summary>
	    /// ViewDidLoad puts one of these two header views into the table's TableHeaderView,
	    /// depending on the device idiom.
	    /// </summary>
	    [Outlet] private UIView headerViewIPhone { get; set; }
	    [Outlet] private UIView headerViewIPad { get; set; }
        [Outlet] private UIToolbar toolbar { get; set; }
        /// <summary>
        /// Its title shows the session's formatted total weight. It is set in ViewWillAppear, in
        /// the Session setter and on every TotalWeightInKgChanged event.
        /// </summary>
        [Outlet] private UIBarButtonItem btnTotalWeight { get; set; }
        [Outlet] private UIBarButtonItem btnCopy { get; set; }
	    [Outlet] private UIButton btnReassign { get; set; }
        [Outlet] private UIButton btnTest { get; set; }
        [Outlet] private UIBarButtonItem btnRoute { get; set; }
        [Outlet] private UIBarButtonItem btnCalendar { get; set; }

		#endregion        
        
		/// <summary>
		/// Used when the runtime wraps an existing native controller. Unlike the other two
		/// constructors, it does not call Initialize.
		/// </summary>
		public JobDetailView(IntPtr handle) : base(handle)
		{
		}
		
		/// <summary>
		/// Used when the controller is created from an archived interface, such as a storyboard.
		/// </summary>
		[Export("initWithCoder:")]
		public JobDetailView(NSCoder coder) : base(coder)
		{
			Initialize();
		}
		
		/// <summary>
		/// Loads the view from the interface file named "JobDetail"; a null bundle means the main
		/// bundle.
		/// </summary>
		public JobDetailView() : base("JobDetail", null)
		{
			Initialize();
		}
		
		void Initialize()
		{
		}
		
		#region Job
		/// <summary>
		/// The job on display. It is written only through the Job setter, so that its event
		/// subscriptions stay paired.
		/// </summary>
		private Job m_job;

        /// <summary>
        /// Write-only. The setter detaches every handler from the previous job before it attaches
        /// them to the new one. Switching jobs therefore never leaves the old job reloading this
        /// screen, and setting the same job twice attaches each handler only once. Setting null
        /// just detaches.
        /// </summary>
        public Job Job
        {
			set
			{
			    if (m_job != null)
			    {
		            m_job.RelatedJobsStatusChanged -= HandleRelatedJobsStatusChanged;
		            m_job.OnlineAttachments.StatusChanged -= HandleOnlineAttachmentListStatusChanged;
				    m_job.Logs.CollectionUpdated -= HandleJobLogUpdated;
				    m_job.Logs.ItemPropertyUpdated -= HandleJobLogUpdated;
			    }

			    m_job = value;

			    if (m_job != null)
			    {
			        m_job.RelatedJobsStatusChanged += HandleRelatedJobsStatusChanged;
			        m_job.OnlineAttachments.StatusChanged += HandleOnlineAttachmentListStatusChanged;

                    // A whole collection change and a single item property change both go to the
                    // same handler, because either one can change what the Logs row shows.
                    m_job.Logs.CollectionUpdated += HandleJobLogUpdated;
                    m_job.Logs.ItemPropertyUpdated += HandleJobLogUpdated;
                }
			}
		}

        /// <summary>
        /// RelatedJobs has ordinal 2, so this reloads section 2, row 0, and then the whole table
        /// through UpdateView. ReloadRows needs that section and row to exist in the table at the
        /// moment of the call.
        /// </summary>
        private void HandleRelatedJobsStatusChanged(object sender, EventArgs e)
        {
            NSIndexPath rowToReload = NSIndexPath.FromRowSection(0, (int)TableViewSource.Sections.RelatedJobs);
            tableView.ReloadRows(new NSIndexPath[] { rowToReload }, UITableViewRowAnimation.Automatic);
            UpdateView();
        }

        /// <summary>
        /// OnlineAttachments has ordinal 3, so this reloads section 3, row 0, before the full
        /// refresh in UpdateView.
        /// </summary>
        private void HandleOnlineAttachmentListStatusChanged(object sender, EventArgs e)
        {
            NSIndexPath rowToReload = NSIndexPath.FromRowSection(0, (int)TableViewSource.Sections.OnlineAttachments);
            tableView.ReloadRows(new NSIndexPath[] { rowToReload }, UITableViewRowAnimation.Automatic);
            UpdateView();
        }

        /// <summary>
        /// Logs has ordinal 22, so this reloads section 22, row 0, before the full refresh in
        /// UpdateView.
        /// </summary>
        private void HandleJobLogUpdated(object sender, EventArgs e)
        {
            NSIndexPath rowToReload = NSIndexPath.FromRowSection(0, (int)TableViewSource.Sections.Logs);
            tableView.ReloadRows(new NSIndexPath[] { rowToReload }, UITableViewRowAnimation.Automatic);
            UpdateView();
        }

        #endregion

        #region Session
        
        /// <summary>
        /// The session holding the job list, the configuration, the scale events and the truck
        /// number. It is written only through the Session setter.
        /// </summary>
        private Session m_session;
        
        /// <summary>
        /// Swaps the four session subscriptions in the same detach-then-attach way as the Job
        /// setter. The scale, config and login handlers are attached in ViewWillAppear instead.
        /// </summary>
        public Session Session
        {
            set
            {
			    if (m_session != null)
			    {
                    m_session.Jobs.ItemPropertyUpdated -= HandleSessionJobsItemPropertyUpdated;
                    m_session.JobRemoteUpdateRequested -= HandleSessionJobRemoteUpdateRequested;
                    m_session.TotalWeightInKgChanged -= HandleSessionTotalWeightInKgChanged;
                    m_session.TipRecords.CollectionUpdated -= HandleSessionTipRecordsCollectionUpdated;
			    }

			    m_session = value;

			    if (m_session != null)
			    {
                    m_session.JobRemoteUpdateRequested += HandleSessionJobRemoteUpdateRequested;
                    m_session.Jobs.ItemPropertyUpdated += HandleSessionJobsItemPropertyUpdated;
                    m_session.TotalWeightInKgChanged += HandleSessionTotalWeightInKgChanged;
                    m_session.TipRecords.CollectionUpdated += HandleSessionTipRecordsCollectionUpdated;

                    // Once the view is loaded, the weight title and tip record row are refreshed at
                    // once, so the screen reflects the new session without waiting for its next
                    // change event; before that, ViewWillAppear sets both.
                    if (IsViewLoaded)
                    {
                        btnTotalWeight.Title = m_session.TotalWeightInKgFormatted;
                        // TipRecord has ordinal 20, so section 20, row 0 is reloaded without
                        // animation.
                        NSIndexPath rowToReload = NSIndexPath.FromRowSection(0, (int)TableViewSource.Sections.TipRecord);
                        tableView.ReloadRows(new[] { rowToReload }, UITableViewRowAnimation.None);
                    }
			    }
			}
        }

        /// <summary>
        /// Runs the same three refreshes as ViewWillAppear, in the same order: the operation panel,
        /// then the buttons, then the table.
        /// </summary>
        private void HandleSessionJobRemoteUpdateRequested(object sender, EventArgs e)
        {
            UpdateJobOperationPanel();
	        UpdateActionButtons();
	        UpdateView();
        }

        /// <summary>
        /// Attached in ViewWillAppear and detached in ViewWillDisappear. It sends the user to the
        /// login screen when the session reports that authorization is needed.
        /// </summary>
        void HandleSessionAuthorizationRequired(object sender, EventArgs e)
        {
            Util.UIFunctions.OpenLoginScreen(this);
        }

        /// <summary>
        /// Copies the session's formatted total weight into the toolbar button whenever it changes.
        /// </summary>
        void HandleSessionTotalWeightInKgChanged (object sender, EventArgs e)
        {
            btnTotalWeight.Title = m_session.TotalWeightInKgFormatted;
        }
        
        void HandleSessionTipRecordsCollectionUpdated (object sender, CollectionUpdatedArgs e)
        {
            // InvokeOnMainThread runs the reload on the main thread, as UIKit requires, and the
            // caller waits until it has finished.
            this.InvokeOnMainThread(delegate {

                NSIndexPath rowToReload = NSIndexPath.FromRowSection(0, (int)TableViewSource.Sections.TipRecord);
                tableView.ReloadRows(new NSIndexPath[] { rowToReload }, UITableViewRowAnimation.None);

            });
        }
        
        #endregion

        #region Section Visibility

        /// <summary>
        /// Each visibility property reads m_session or m_job without a null check, so both must be
        /// set before any of them is evaluated. This one is true once the session holds at least
        /// one tip record.
        /// </summary>
        private bool ShowTipRecord => m_session.TipRecords.Count > 0;

        private bool ShowContentMaterial => m_session.MaterialCodes.Count > 0;

        private bool ShowCheckList => m_job.CheckList.Count > 0;

        private bool ShowPickupBin => m_job.Category == JobCategory.PickupBin;

        private bool ShowPickupBinExtra => m_job.Category == JobCategory.PickupBinExtra;

        /// <summary>
        /// Serial tracking shows only when the configured serial number length is positive. Zero
        /// hides it.
        /// </summary>
        private bool ShowBinSerialTracking => m_session.BinSerialNumLength > 0;

        /// <summary>
        /// Delivery and removal tracking use the same condition, so the two sections appear and
        /// disappear together.
        /// </summary>
        private bool ShowBinTrackingDelivery => m_session.BulkBinTrackingMode != BulkBinTrackingMode.Disabled;

        private bool ShowBinTrackingRemoval => m_session.BulkBinTrackingMode != BulkBinTrackingMode.Disabled;

        /// <summary>
        /// Shows for any positive weight, and for a MixedPickupBin job even at zero weight. For
        /// example, a PickupBin job at 0 kg hides the section, while a MixedPickupBin job at 0 kg
        /// shows it.
        /// </summary>
        private bool ShowWeight => m_job.WeightInKg > 0 || m_job.Category == JobCategory.MixedPickupBin;

        /// <summary>
        /// Payment details show for exactly the three bin pickup categories.
        /// </summary>
        private bool ShowPaymentDetails => m_job.Category == JobCategory.PickupBin ||
                                            m_job.Category == JobCategory.PickupBinExtra ||
                                            m_job.Category == JobCategory.MixedPickupBin;

        /// <summary>
        /// The signature section follows the payment details section exactly.
        /// </summary>
        private bool ShowCustomerSignature => this.ShowPaymentDetails;
        
        private bool ShowPictures => m_job.Pictures.Count > 0;

        /// <summary>
        /// A null list and an empty list both hide the section.
        /// </summary>
        private bool ShowAlternateRef => m_job.AlternateRef != null && m_job.AlternateRef.Count > 0;

        /// <summary>
        /// A spent time of zero hides the section; only a positive time shows it.
        /// </summary>
        private bool ShowSpentTime => m_job.Extra.ActualSpentTime > TimeSpan.Zero;

        /// <summary>
        /// The category test comes first, and &amp;&amp; stops at a false operand, so the cast to
        /// LiquidJob only runs for liquid jobs. The same holds for the liquid-only properties
        /// below.
        /// </summary>
        private bool ShowDangerousGoods => m_job.Category == JobCategory.Liquid &&
                                            ((LiquidJob)m_job).IsDangerousGoods;

        /// <summary>
        /// Shows only for a liquid job whose waste appearance text is neither null nor empty.
        /// </summary>
        private bool ShowWasteDescription => m_job.Category == JobCategory.Liquid &&
                                            !string.IsNullOrEmpty(((LiquidJob)m_job).WasteAppearance);

        /// <summary>
        /// Shows only for a liquid job with a transporter company name; the consignee section below
        /// works the same way with the consignee name.
        /// </summary>
        private bool ShowTransporter => m_job.Category == JobCategory.Liquid && !string.IsNullOrEmpty(((LiquidJob)m_job).TransporterCompanyName);
        
        private bool ShowConsignee => m_job.Category == JobCategory.Liquid && !string.IsNullOrEmpty(((LiquidJob)m_job).ConsigneeName);

        /// <summary>
        /// Special equipment and additional helpers show for liquid jobs according to flags on the
        /// job itself.
        /// </summary>
        private bool ShowSpecialEquiptments => m_job.Category == JobCategory.Liquid && ((LiquidJob)m_job).HasSpecialEquiptments;

        private bool ShowAdditionalHelpers => m_job.Category == JobCategory.Liquid && ((LiquidJob)m_job).HasAdditionalHelpers;

        /// <summary>
        /// Any related-jobs status except NotReady shows the section.
        /// </summary>
        private bool ShowRelatedJobs => m_job.RelatedJobsStatus != RemoteDataStatus.NotReady;

        /// <summary>
        /// Shows once the online attachment list holds at least one item.
        /// </summary>
        private bool ShowOnlineAttachments => m_job.OnlineAttachments.Items.Count > 0;
        #endregion

        /// <summary>
        /// Receives property changes for every job in the session, then handles two groups of
        /// property names. Any other property name is ignored.
        /// </summary>
        void HandleSessionJobsItemPropertyUpdated(object sender, ItemPropertyUpdatedEventArgs e)
	    {
	        // Changes to any job other than the one on display are ignored.
	        if (e.Item as Job != m_job) return;

	        // These properties change the header and general information. The table is fully
	        // reloaded on the main thread, then both rows of SpentTime (section 5) are reloaded,
	        // so that section must have two rows at that moment.
	        if (e.PropertyName == "Routes" || e.PropertyName == "Status" ||
	            e.PropertyName == "DocketNum" || e.PropertyName == "AlternateRef" ||
	            e.PropertyName == "WasteType" || e.PropertyName == "ContainerType")
	        {
						this.InvokeOnMainThread(delegate {

							UpdateView();

							//Get the routeline and other cells into the correct state.
							NSIndexPath[] rows = 
							{ 
                            NSIndexPath.FromRowSection(0, (int)TableViewSource.Sections.SpentTime),
							NSIndexPath.FromRowSection(1, (int)TableViewSource.Sections.SpentTime),
														};
							tableView.ReloadRows(rows, UITableViewRowAnimation.None);
	        });
	        }

	        else if (e.PropertyName == "AdditionalHelpers" || e.PropertyName == "SpecialEquipments")
	        {
	            // Each of the two property names maps to its own single-row section:
	            // AdditionalHelpers is section 13 and SpecialEquiptments is section 12.
	            NSIndexPath indexPathToRefresh = null;

	            if (e.PropertyName == "AdditionalHelpers")
	                indexPathToRefresh = NSIndexPath.FromRowSection(0, (int) TableViewSource.Sections.AdditionalHelpers);

	            else if (e.PropertyName == "SpecialEquipments")
	                indexPathToRefresh = NSIndexPath.FromRowSection(0, (int)TableViewSource.Sections.SpecialEquiptments);

                     if (indexPathToRefresh!=null)
                             tableView.ReloadRows(new NSIndexPath[] {indexPathToRefresh}, UITableViewRowAnimation.Automatic);
	        }
	    }

		/// <summary>
		/// Private backing field for the public SwitchToMap event.
		/// </summary>
		private event EventHandler BackButtonClickedEvent;
		/// <summary>
		/// Raised by the switchToMap bar button action. Subscribers add and remove their handlers
		/// through this event, which forwards them to the backing field.
		/// </summary>
		public event EventHandler SwitchToMap
		{
			add { BackButtonClickedEvent += value; }
			remove { BackButtonClickedEvent -= value; }
		}
		
		[Action("switchToMap:")]
		private void switchToMap(UIBarButtonItem sender)
		{
            // Sends the analytics event first, then raises SwitchToMap only if at least one
            // handler is attached.
            GAI.SharedInstance.DefaultTracker.Send(GAIDictionaryBuilder.CreateEvent("UI", "BACK", "JOB_DETAIL", null).Build());
			if (BackButtonClickedEvent != null)
				BackButtonClickedEvent(this, EventArgs.Empty);
		}

        [Action("startNavigation:")]
        private void startNavigation(UIButton sender)
        {
            var lat = m_job.GeoLatitude;
            var lng = m_job.GeoLongitude;

            var parent = this.ParentViewController;
            // When this controller sits under a LoginView, the coordinates and the customer's
            // first address line go to NavigationAppDorbeno.Start, and nothing after this runs.
            if (parent is LoginView)
            {
                NavigationAppDorbeno.Start(lat, lng, m_job.CustAddress1);
                return;
            }

            var wasteOnboardViewController = parent as UISplitViewController;
            if (wasteOnboardViewController != null)
            {
                UISplitViewController root = wasteOnboardViewController;
                // Index 1 of the split view's controllers is the detail side. The cast throws if
                // that controller is not a navigation controller.
                UINavigationController currentSignInNC = (UINavigationController)root.ViewControllers[1];
                currentSignInNC.DismissViewController(true, null);
                NavigationAppDorbeno.Start(lat, lng, m_job.CustAddress1);
            }

            Console.WriteLine("Navigation - button pressed");

            // The daddr parameter of an Apple Maps URL holds the destination.
            var mapApplicationUri = "http://maps.apple.com?daddr=";

            var coordinatesArr = new String[6];

            // The invariant culture keeps a dot as the decimal separator. A device set to a comma
            // locale still writes -33.86, not -33,86, which would clash with the comma that
            // separates latitude from longitude.
            coordinatesArr[0] = lat.ToString(CultureInfo.InvariantCulture);
            coordinatesArr[1] = ",";
            coordinatesArr[2] = lng.ToString(CultureInfo.InvariantCulture);

            coordinatesArr[3] = " for ";

            // String.Concat treats null array slots as empty, so the array entries that were never
            // filled add nothing.
            var coordinates = String.Concat(coordinatesArr);
            coordinates = mapApplicationUri + Uri.EscapeUriString(coordinates);

            UIApplication.SharedApplication.OpenUrl(NSUrl.FromString(coordinates));
        }

        /// <summary>
        /// Dismisses the iPad popover if one is open and resets the field, so a later test of
        /// m_popOver sees null. It does nothing when no popover is open.
        /// </summary>
        private void DismissPopOverOrModalView()
		{
            if (m_popOver != null)
            {
				m_popOver.Dismiss(true);
				// The field is cleared here as well as in the DidDismiss handlers, because UIKit
				// does not report a dismissal that the code itself asked for.
				m_popOver = null;
            }
		}

        /// <summary>
        /// Closes the truck picker: on iPad by dismissing the popover, on iPhone by popping the
        /// truck list navigation back to its root. ViewWillAppear calls it with a null sender when
        /// the session's pending action is ReassignJob for this job.
        /// </summary>
        [Action("reassignJob:")]
        private void reassignJob(NSObject sender)
        {
            this.InvokeOnMainThread(delegate
            {
                switch (UIDevice.CurrentDevice.UserInterfaceIdiom)
                {
                    case UIUserInterfaceIdiom.Pad:
                        DismissPopOverOrModalView();
                        break;

                    case UIUserInterfaceIdiom.Phone:
                        m_truckListNav?.PopToRootViewController(false);
                        break;
                }
            });
            
        }

        private void pauseJob(NSObject sender)
        {
        }

        /// <summary>
        /// Receives the truck groups and any fetch error, then presents a truck picker suited to
        /// the device. Task.Delay(0) returns a task that is already complete, so the await
        /// continues at once on the same thread.
        /// </summary>
        private async void OnGetTrucksInGroupsCompleted(List<TruckGroup> trucks, string error)
        {

            await Task.Delay(0);

            // Update mode applies when a completed or failed job was closed by this session's
            // truck. For example, TruckNr "T12" with CompletedBy "T12" gives update mode. With
            // CompletedBy "T7", every group is searched for truck T7, which yields null if no
            // group holds it.
            bool isUpdateMode = false;
            Truck completedByTruck = null;
            if (m_job.JobStatus == JobStatus.Completed || m_job.JobStatus == JobStatus.Failed)
            {
                if (m_session.TruckNr == ((m_job.CompletedBy != null) ? m_job.CompletedBy : ""))
                {
                    //We're still on our truck so can update without reassigning.
                    isUpdateMode = true;
                }
                
                else
                {
                    //Was completed on another truck that we need to reassign this job from.
                    completedByTruck = trucks.SelectMany(g => g.Trucks).FirstOrDefault(t => t.TruckNo == m_job.CompletedBy);
                }
            }

            // Both branches use these locals, and the selection handlers capture message and image
            // and assign new values to them.
            string message;
            UIImage image;
            WasteOnBoard.TruckList.TruckListController listview;
            switch (UIDevice.CurrentDevice.UserInterfaceIdiom)
            {
                case UIUserInterfaceIdiom.Pad:
				                // iPad path: a HUD shows the prompt with an image, then the truck
				                // list opens in a popover anchored at the reassign button.
				                image = UIImage.FromBundle("Media/Images/process_done_warning");
								message = isUpdateMode ? TextConstants.GetText("The job was completed on this truck: pick the truck to change it on.") : TextConstants.GetText("Pick the truck to reassign the job to.");
                                BigTed.BTProgressHUD.ShowImage(image, message, 2000);

                                listview = new WasteOnBoard.TruckList.TruckListController { DataSource = new TruckListDataSource(trucks) };
				                // On a pick, the job is reassigned to the selected truck. An error
				                // message or a success message is shown, and the popover closes in
				                // either case.
				                listview.SelectedItemChanged += delegate(object x, EventArgs y)
                    {
                        string response = ReassignTo(listview.SelectedItem);
                        if (response != null)
                        {
                            string status = "Error occurred in reassigning job: " + response;
                            BigTed.BTProgressHUD.ShowErrorWithStatus(status);
                        }
                        else
                        {
                            message = isUpdateMode ? "Job was reassigned to your Current Job list for update." : "Job was reassigned to your current Job list.";
							image = UIImage.FromBundle("Media/Images/process_done_success");
							BigTed.BTProgressHUD.ShowSuccessWithStatus(message, 2000);
							BigTed.BTProgressHUD.ShowImage(image, message, 2000);
                        }
                        DismissPopOverOrModalView();
                    };
					// The list is wrapped in a navigation controller inside a 550 by 500 point
					// popover. Its DidDismiss handler disposes the popover and clears the field,
					// so the next reassign builds a new one.
					var nav = new UINavigationController(listview);
					m_popOver = new UIPopoverController(nav);
                    m_popOver.DidDismiss += delegate
                    {
                        m_popOver.Dispose();
                        m_popOver = null;
                    };
                    m_popOver.PopoverContentSize = new CGSize(550, 500);
                    m_popOver.PresentFromRect(btnReassign.Frame, btnReassign.Superview, UIPopoverArrowDirection.Any, true);
                    break;

                // iPhone path: a toast shows the prompt and a fresh navigation controller is
                // created for the list.
                case UIUserInterfaceIdiom.Phone:
				message = isUpdateMode ? TextConstants.GetText("Job completed on this truck: pick a truck.") : TextConstants.GetText("Pick a truck to reassign to.");
								BigTed.BTProgressHUD.ShowToast(message, false, 2000);

								m_truckListNav = new UINavigationController();

								// When the fetch reported an error, only an alert is shown. Its OK
								// button pops the new navigation controller to its root, and the
								// break skips presenting the list.
								if (error != null)
								{
									this.alert("Error", error, () =>
						                {
							                m_truckListNav.PopToRootViewController(false);           
									});
									break;
								}

								listview = new WasteOnBoard.TruckList.TruckListController { DataSource = new TruckListDataSource(trucks) };
								m_truckListNav.PushViewController(listview, false);

								m_truckListNav.ModalTransitionStyle = UIModalTransitionStyle.CoverVertical;
				ModalTransitionStyle = UIModalTransitionStyle.CoverVertical;


                // The navigation is popped to its root before the reassign runs. The result is
                // shown in the HUD, then the modal list is dismissed.
                listview.SelectedItemChanged += delegate(object x, EventArgs y)
                {
                    m_truckListNav.PopToRootViewController(false);
                    string response = ReassignTo(listview.SelectedItem);
                    if (response != null)
                    {
                        string status = "Error occurred in reassigning job: " + response;
                        BigTed.BTProgressHUD.ShowErrorWithStatus(status);
                    }
                    else
                    {
                        message = isUpdateMode ? "Job was reassigned to your Current Job list for update." : "Job was reassigned to your current Job list.";
                        image = UIImage.FromBundle("Media/Images/process_done_success");
                        BigTed.BTProgressHUD.ShowSuccessWithStatus(message, 2000);
                        BigTed.BTProgressHUD.ShowImage(image, message, 2000);
                    }
                    // This dismisses the truck list that this controller presented. On iPhone
                    // m_popOver is null, because only the iPad branches assign it, so the
                    // following call does nothing.
                    base.DismissViewController(true, null);
                    DismissPopOverOrModalView();
                };
                
                
                // Presents the truck list modally; the selection handler above dismisses it again.
                this.PresentViewController(m_truckListNav, true, null);
                break;
            }
        }

        /// <summary>
        /// Logs an analytics event whose category is the driver's name, then lets the user pick a
        /// failure code and fails the job with it.
        /// </summary>
        [Action("failJob:")]
        private void failJob(UIButton sender)
        {
            var userName = m_session.DriverName;
            var viewName = this.GetType().Name;
            var actionName = "failJob";
            var labelName = "";

            GAI.SharedInstance.DefaultTracker.Send(GAIDictionaryBuilder.CreateEvent(userName, viewName, actionName, labelName).Build());
	        // The press time is taken before the code list opens, so FailJob receives the moment
	        // the button was pressed, not the moment a code was picked.
	        var pressTime = DateTime.UtcNow.ToLocalTime();
            // The "[No Code]" choice reaches the callback with an empty code id and that same text
            // as its description.
            this.ShowCodeListView(
                TextConstants.GetText("Failure code"),
                m_session.FailureCodes,
                "[No Code]",
                (failCode, failText) =>
                {
                    // An ArgumentException from FailJob becomes errorMessage. Any other exception
                    // type escapes out of the alert action.
                    string errorMessage = TryJobOperation(() => m_session.FailJob(m_job, failCode, failText, pressTime));
                        {
                            if (errorMessage == null)
                            {
                                BTProgressHUD.ShowSuccessWithStatus("Job Operation Reported");
                                //Get the routeline and other cells into the correct state. Animation will execute e.g.'Updated 3 minutes ago...' to be 'Updated < 1 minute ago' 
                                //Update status on item cell.
                                NSIndexPath[] rows =
                                {
                                    NSIndexPath.FromRowSection(0, (int) TableViewSource.Sections.GeneralInfo),
                                    NSIndexPath.FromRowSection(0, (int) TableViewSource.Sections.SpentTime),
                                };
                                // Reloads GeneralInfo (section 1, row 0) and the first SpentTime
                                // row (section 5, row 0).
                                tableView.ReloadRows(rows, UITableViewRowAnimation.Automatic);

                                //Update the status description section if it needs to be redisplayed. Needs it to be animated with no delay.
                                if (this.tableView.NumberOfSections() == (int) TableViewSource.Sections.AlternateRef)
                                {
                                    this.tableView.ReloadSections(new NSIndexSet((uint) TableViewSource.Sections.AlternateRef),
                                        UITableViewRowAnimation.Automatic);
                                    
                                }
                                //Update the bottom two buttons of job detail screen.
                                UpdateView();
                            }

                            else
                            {
                                string status = "Error occurred in updating job status: " + errorMessage;
                                BigTed.BTProgressHUD.ShowErrorWithStatus(status);
                            }
                        }
                return true;
            }
        );
		}
		
		/// <summary>
		/// Only re-evaluates the job operation panel through UpdateJobOperationPanel.
		/// </summary>
		[Action("completeJob:")]
		private void completeJob(UIButton sender)
		{
			UpdateJobOperationPanel();
		}

		/// <summary>
		/// On iPad the calendar button works as a toggle: when a popover is already open, the first
		/// tap closes it and returns. Otherwise the session moves to AppState.Calendar and a new
		/// calendar view is built and presented.
		/// </summary>
		[Action("ShowCalendar:")]
		private void ShowCalendar(NSObject sender)
		{
			switch (UIDevice.CurrentDevice.UserInterfaceIdiom)
			{
				case UIUserInterfaceIdiom.Pad:
					if (m_popOver != null)
					{
						DismissPopOverOrModalView();
						return;
					}            
					break;
                    
            case UIUserInterfaceIdiom.Phone:
                DismissPopOverOrModalView();
                break;
            }

		    m_session.AppState = AppState.Calendar;
            string title = TextConstants.GetText("Calendar");
            AddEventToCalendarView view = new AddEventToCalendarView { Title = title };
            // The add button closes the calendar view, then asks for confirmation. OK builds an
            // event from the store with the typed name, the start and end dates and one alarm at
            // the alarm date, then opens the system event editor on it.
            view.AddIntoCalendarButton.TouchUpInside += delegate
            {
				switch (UIDevice.CurrentDevice.UserInterfaceIdiom)
				{
					case UIUserInterfaceIdiom.Pad:
						DismissPopOverOrModalView();
						break;
					
					case UIUserInterfaceIdiom.Phone:
						this.DismissViewController(true, null);
						break;
				}

                //To add job to calendar event.
                var alert = UIAlertController.Create("Add Event", "Add this job to calendar?", UIAlertControllerStyle.Alert);
                alert.AddAction(UIAlertAction.Create(TextConstants.GetText("OK"), UIAlertActionStyle.Default, _ =>
                {
                    var calendarEvent = EKEvent.FromStore(m_eventStore);
                    calendarEvent.Title = view.NameTextField.Text;
                    calendarEvent.StartDate = (NSDate)view.JobStartDate;
                    calendarEvent.EndDate = (NSDate)view.JobEndDate;
                    calendarEvent.Alarms = new EKAlarm[] { EKAlarm.FromDate((NSDate)view.AlarmNotificationDate) };

                    m_eventEditor = new EKEventEditViewController
                    {
                        EventStore = m_eventStore,
                        Event = calendarEvent
                    };
                    // The editor's Completed event drives HandleEventEditorCompleted, which
                    // detaches this handler again.
                    m_eventEditor.Completed += HandleEventEditorCompleted;
                    this.PresentViewController(m_eventEditor, true, null);
                }));
                alert.AddAction(UIAlertAction.Create("Don't Add", UIAlertActionStyle.Cancel, _ => { }));
                this.PresentViewController(alert, animated: true, completionHandler: null);
            };
            switch (UIDevice.CurrentDevice.UserInterfaceIdiom)
            {
                case UIUserInterfaceIdiom.Pad:
                    // iPad: the calendar view's root view goes into a plain container controller,
                    // which is shown in a 306 by 500 point white popover anchored at the calendar
                    // button.
                    var viewContainer = new UIViewController();
                    viewContainer.View.AddSubview(view.View);
                    viewContainer.View.AutoresizingMask = UIViewAutoresizing.FlexibleBottomMargin;

                    UINavigationController nav = new UINavigationController(viewContainer);
                    m_popOver = new UIPopoverController(nav);
                    // Disposes the popover and clears the field once it has closed, so the toggle
                    // above sees null next time.
                    m_popOver.DidDismiss += delegate
                    {
                        m_popOver.Dispose();
                        m_popOver = null;
                    };
                    m_popOver.PopoverContentSize = new CGSize(306, 500);
                    m_popOver.BackgroundColor = UIColor.White;
                    m_popOver.PresentFromBarButtonItem(this.btnCalendar, UIPopoverArrowDirection.Any, true);

                    break;  
                
                // iPhone: the calendar view is presented full screen, and its back button
                // dismisses it.
                case UIUserInterfaceIdiom.Phone:
                    view.Title = title;
                    view.BackButton.TouchUpInside += delegate
                    {
                        this.DismissViewController(true, null);
                    };

                    this.PresentViewController(view, true, null);
                    break;
            }
        }

		/// <summary>
		/// Observer for the event store's change notification, registered in ViewDidLoad. It does
		/// nothing while no event editor is open; otherwise it commits the editor's store.
		/// </summary>
		private void HandleEventStoreNotification(NSNotification notify)
		{
			if (m_eventEditor == null) 
			{
				return;
			}
			//make sure to run this on the main thread
			BeginInvokeOnMainThread(delegate
			{
				this.m_eventEditor.EventStore.Commit(out NSError error);
			});
		}

		/// <summary>
		/// Closes whatever shows the editor for the current idiom, then detaches the editor and
		/// forgets it, so later store notifications return early.
		/// </summary>
		private void HandleEventEditorCompleted(object sender, EKEventEditEventArgs e)
		{
			switch (UIDevice.CurrentDevice.UserInterfaceIdiom)
			{
				case UIUserInterfaceIdiom.Pad:
					DismissPopOverOrModalView();
					break;
				case UIUserInterfaceIdiom.Phone:
					this.DismissViewController(true, null);
					break;
			}

            // Detaching before dropping the reference stops the editor from calling back into this
            // controller.
            m_eventEditor.Completed -= HandleEventEditorCompleted;
            m_eventEditor = null;
        }

		/// <summary>
		/// The default refresh also scrolls the table back to the top.
		/// </summary>
		private void UpdateView()
		{
		    UpdateView(true);
		}

		/// <summary>
		/// Reloads the whole table and, when asked, scrolls to the first row. The scroll only
		/// happens when at least one cell is visible, because scrolling to row 0 of section 0 needs
		/// that row to exist.
		/// </summary>
		private void UpdateView(bool scrollToTop)
		{
		    if (tableView != null)
		    {
		        tableView.ReloadData();

		        if (scrollToTop && tableView.VisibleCells.Length > 0)
		            tableView.ScrollToRow(NSIndexPath.FromRowSection(0, 0), UITableViewScrollPosition.Top, true);
		    }

		    //Get the routeline and other cells into the correct state.
		    NSIndexPath rowToRefresh = NSIndexPath.FromRowSection(0, (int)TableViewSource.Sections.GeneralInfo);

            tableView.ReloadRows(new NSIndexPath[] { rowToRefresh }, UITableViewRowAnimation.Automatic);
		
		    //Update status description section if it needs to be redisplayed. Needs it to be animated with no delay.
            if (tableView.NumberOfSections() == (int)TableViewSource.Sections.OnlineAttachments)
            {
                switch (UIDevice.CurrentDevice.UserInterfaceIdiom)
                {
                    case UIUserInterfaceIdiom.Pad:
                    tableView.ReloadSections(new NSIndexSet((uint) TableViewSource.Sections.RelatedJobs), UITableViewRowAnimation.Automatic);
                    tableView.ReloadSections(new NSIndexSet((uint) TableViewSource.Sections.OnlineAttachments), UITableViewRowAnimation.Automatic);
                        break;
                    
                    case UIUserInterfaceIdiom.Phone:
                        break;
                }
            }
        }
		
		/// <summary>
		/// For a completed or failed job, the panel is left unchanged when CompletedBy equals this
		/// session's truck number. For any other status the truck number is compared with an empty
		/// string instead. In every other case the panel is shown.
		/// </summary>
		private void UpdateJobOperationPanel()
		{
		    //No need to update but return if we are on the same wasteonboard app same truck that completed the job.
		    if (m_job != null && m_job.JobStatus != null && 
		        (m_session.TruckNr == ((m_job.JobStatus == JobStatus.Completed || m_job.JobStatus == JobStatus.Failed) ? m_job.CompletedBy : "")))
		        return;

		    //Show the floating wait view so that no jobstatus can be changed.
		    ShowJobOperationPanel(true);		   
		}

        /// <summary>
        /// Shows or hides the job operation panel, and always shows or hides the toolbar the
        /// opposite way. On iPhone only the toolbar and the table's bottom inset change; the panel
        /// view itself is left untouched.
        /// </summary>
        private void ShowJobOperationPanel(bool visible)
        {
            // here visible shows whether we should show job operation panel or not?
            switch (UIDevice.CurrentDevice.UserInterfaceIdiom)
            {
                case UIUserInterfaceIdiom.Pad:
                    viewJobOperation.Hidden = !visible;
                    toolbar.Hidden = visible;
                    if(viewJobOperation.Hidden)
                        viewJobOperation.Superview.SendSubviewToBack(viewJobOperation);
                    else
                        viewJobOperation.Superview.BringSubviewToFront(viewJobOperation);
                    break;
                case UIUserInterfaceIdiom.Phone:
                    toolbar.Hidden = visible;

                    // The system version string is parsed as a decimal. For example, "11.4" gives
                    // 11.4, which is at least 11, so the first branch is taken.
                    if (Math.Abs(Convert.ToDecimal(UIDevice.CurrentDevice.SystemVersion)) >= 11)
                    {
                        // visible true gives a -51 bottom inset. Since toolbar.Hidden was just set
                        // to equal visible, visible false always leaves the toolbar shown and
                        // gives -49.
                        tableView.ContentInset = new UIEdgeInsets(0, 0, visible ? -51f :
                            toolbar.Hidden ? 0f : -49f, 0);
                    }
                    else
                    {
                        // Before version 11, visible true gives no inset. visible false pulls the
                        // bottom up by the toolbar's height; for example, a 49-point toolbar gives
                        // -49.
                        tableView.ContentInset = new UIEdgeInsets(0, 0, 
                                visible ? 0f : -toolbar.Frame.Height, 0);
                    }

                    // To make insta change in the constraints of tableview
                    tableView.UpdateConstraints();
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the left and right bar button arrays without btn, comparing by reference; every
        /// other button keeps its order.
        /// </summary>
        private void RemoveButtonFromNavigation(UIBarButtonItem btn)
        {
            NavigationItem.LeftBarButtonItems = NavigationItem.LeftBarButtonItems.Where((val, _) => val != btn)
                .ToArray();
            NavigationItem.RightBarButtonItems = NavigationItem.RightBarButtonItems.Where((val, _) => val != btn)
                .ToArray();
        }

        /// <summary>
        /// Undoes each subscription made in ViewWillAppear, so that repeated appearances do not
        /// attach handlers twice, and tells the session this screen is no longer shown.
        /// </summary>
        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);
            NSNotificationCenter.DefaultCenter.RemoveObserver(this, EKEventStore.ChangedNotification, null);
            m_session.ScaleDeviceProxyStatusChanged -= HandleScaleStatusChanged;
            m_session.ScaleDeviceProxyWeightUpdated -= HandleScaleDeviceWeightUpdated;
            m_session.ScaleDeviceProxyWeightAdded -= HandleScaleDeviceWeightAdded;
            m_session.ScaleDeviceProxyWeightSubtraced -= HandleScaleDeviceWeightSubtraced;                  
            m_session.Updated -= HandleConfigsUpdated;
            m_session.AuthorizationRequired -= HandleSessionAuthorizationRequired;
            
            // Pairs with the true written in ViewWillAppear, so the flag is true only between
            // appear and disappear.
            m_session.IsViewingJobDetail = false;
            
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            // Removed again in ViewWillDisappear, so appearances do not stack login callbacks.
            m_session.AuthorizationRequired += HandleSessionAuthorizationRequired;
            
            // Records a screen view under the name "JobDetail" on each appearance.
            GAI.SharedInstance.DefaultTracker.Set(GAIConstants.ScreenName, "JobDetail");
            GAI.SharedInstance.DefaultTracker.Send(GAIDictionaryBuilder.CreateScreenView().Build());
            
            // The four scale events are attached here and detached in ViewWillDisappear, so weight
            // changes reach this screen only while it is on display.
            m_session.ScaleDeviceProxyStatusChanged += HandleScaleStatusChanged;
            m_session.ScaleDeviceProxyWeightUpdated += HandleScaleDeviceWeightUpdated;
            m_session.ScaleDeviceProxyWeightAdded += HandleScaleDeviceWeightAdded;
            m_session.ScaleDeviceProxyWeightSubtraced += HandleScaleDeviceWeightSubtraced;

            // A session update reloads the table through HandleConfigsUpdated.
            m_session.Updated += HandleConfigsUpdated;

            btnTotalWeight.Title = m_session.TotalWeightInKgFormatted;

            m_session.IsViewingJobDetail = true;            
            
            // Refreshes run in this order: the operation panel, the button states, then the table.
            UpdateJobOperationPanel();
            UpdateActionButtons();
            UpdateView();
            
            NavigationController.NavigationBar.BringSubviewToFront(toolbar);

            switch (UIDevice.CurrentDevice.UserInterfaceIdiom)
            {
                // On iPad the right side of the navigation bar shows only the route button,
                // replacing anything that was there before.
                case UIUserInterfaceIdiom.Pad:
                    NavigationItem.RightBarButtonItems = new[]
                    {
                        btnRoute
                    };
                    break;
                case UIUserInterfaceIdiom.Phone:
                    // On iPhone, another screen can leave a pending action on the session. It runs
                    // here only when ActionJob is this very job and the action is ReassignJob,
                    // CompleteJob or FailJob.
                    if (
                        (m_session.GetActionJob() == Dalvaria.WasteOnBoard.iPhone.JobDetailControllerAction.ReassignJob && 
                        m_session.ActionJob == m_job)
                        ||
                        (m_session.GetActionJob() == Dalvaria.WasteOnBoard.iPhone.JobDetailControllerAction.CompleteJob && 
                        m_session.ActionJob == m_job)
                        ||
                        (m_session.GetActionJob() == Dalvaria.WasteOnBoard.iPhone.JobDetailControllerAction.FailJob && 
                        m_session.ActionJob == m_job))
                    {
                        switch (m_session.GetActionJob())
                        {
                            case Dalvaria.WasteOnBoard.iPhone.JobDetailControllerAction.ReassignJob:
                                reassignJob(null);
                                break;
                            case Dalvaria.WasteOnBoard.iPhone.JobDetailControllerAction.CompleteJob:
                                UpdateJobOperationPanel();
                                break;
                            case Dalvaria.WasteOnBoard.iPhone.JobDetailControllerAction.FailJob:
                                UpdateJobOperationPanel();
                                break;
                        } 
                    }
                    break;
            }
            // The pending action is reset on every appearance, on either idiom and whether or not
            // it matched, so the same action is not replayed later.
            m_session.SetActionJob(Dalvaria.WasteOnBoard.iPhone.JobDetailControllerAction.None);
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
        }

        /// <summary>
        /// Registers the calendar change observer, creates the event store and asks for calendar
        /// access, showing an alert when access is denied. It then sets the table source and header
        /// for the device idiom and records a screen view.
        /// </summary>
        public override void ViewDidLoad()
		{
            try
            {
                NSNotificationCenter.DefaultCenter
                    .AddObserver(EKEventStore.ChangedNotification, HandleEventStoreNotification);

                m_eventStore = new EKEventStore();
                m_eventStore.RequestAccess(EKEntityType.Event, (granted, e) =>
                {
                    if (!granted)
                    {
                        this.alert(TextConstants.GetText("Calendar"), TextConstants.GetText("No access to the calendar: the job cannot be added to it."));
                    }
                });

                switch (UIDevice.CurrentDevice.UserInterfaceIdiom)
                {
                    case UIUserInterfaceIdiom.Pad:
                        // The source receives this controller, so it can read the job and the
                        // session while building sections.
                        tableView.Source = new TableViewSource(this);
                        //Get the autolayout header into the table view header property of the tablaeview. THis is a trick.
                        tableView.TableHeaderView = headerViewIPad;
                        break;

                    case UIUserInterfaceIdiom.Phone:
                        tableView.Source = new TableViewSource(this);
                        //Get the autolayout header into the table view header property of the tablaeview. THis is a trick.
                        tableView.TableHeaderView = headerViewIPhone;
                        // On iPhone the toolbar is made 5 points taller than in the interface
                        // file.
                        toolbar.Frame = new CGRect(toolbar.Frame.X, toolbar.Frame.Y, toolbar.Frame.Width,
                            toolbar.Frame.Height + 5);
                        break;
                }

                m_session.AuthorizationRequired += delegate { Util.UIFunctions.OpenLoginScreen(this); };

                GAI.SharedInstance.DefaultTracker.Set(GAIConstants.ScreenName, "JobDetail");
                GAI.SharedInstance.DefaultTracker.Send(GAIDictionaryBuilder.CreateScreenView().Build());
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// On iPad a session update reloads the table; on iPhone it assigns the iPhone header view
        /// again. In both cases UpdateView then reloads the table and scrolls to the top.
        /// </summary>
        void HandleConfigsUpdated(object sender, EventArgs e)
        {
            switch (UIDevice.CurrentDevice.UserInterfaceIdiom)
            {
                case UIUserInterfaceIdiom.Pad:
                    tableView.ReloadData();
                    break;
                case UIUserInterfaceIdiom.Phone:
                    tableView.TableHeaderView = headerViewIPhone;
                    break;
            }
            UpdateView();
        }

        void HandleAcceptOperationTouchUpInside(object sender, EventArgs e)
		{
        }

        void HandleRejectOperationTouchUpInside(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Opens the system message composer only when the device can send text; otherwise an error
        /// alert is shown.
        /// </summary>
        void HandleSendSmsTouchUpInside(object sender, EventArgs e)
        {
            if (MFMessageComposeViewController.CanSendText)
            {
                string msg;
                UILabel from, to;
                MFMessageComposeViewController cp = new MFMessageComposeViewController();
                from = new UILabel(new CGRect(10, .0f, cp.View.Frame.Size.Width - 20, 25f));
                from.Text = "Recipient Number" + "" + "*";
                from.BackgroundColor = UIColor.Clear;
                // The body is a newline followed by the label text. An empty configured reply
                // gives the fallback hint instead. A reply of "OK" gives the label text "\nOK" and
                // so the body "\n\nOK".
                msg = m_session.Configuration.JobAcceptedReply;
                

                    if (msg == "")
                    {
                        to = new UILabel(new CGRect(10, .95f, cp.View.Frame.Size.Width - 70, 125f));
                        to.Text = "Please add Board Config (Edit => Preferences => General) for getting the Board3 Job Accepted Reply, if needed!";
                        to.TextColor = UIColor.Yellow;
                    }
                    else
                    {
                    	msg = "\n" + msg;
                        to = new UILabel(new CGRect(40, .95f, cp.View.Frame.Size.Width - 70, 125f));
                        to.Text = msg;
                        to.TextColor = UIColor.Yellow;
                    }

                    to.BackgroundColor = UIColor.Clear;

                
                // Present the view controller modally.

                    cp.Body = "\n" + to.Text;
                    // The recipient list holds the configured reply string.
                    cp.Recipients = new string[] { m_session.Configuration.JobAcceptedReply };
                    cp.Finished += HandleMessageComposeFinished;
                    PresentViewController(cp, true, null);


            }
            else
            {
                new UIAlertView("Error Sending SMS", "Please make sure Message configured in your device", null, "Continue", null).Show();
            }
        }
        
		/// <summary>
		/// Dismisses the composer whatever its result was.
		/// </summary>
		private void HandleMessageComposeFinished(object sender, MFMessageComposeResultEventArgs e) 
		{
			DismissModalViewController(true);
		}
		
        /// <summary>
        /// A change in the scale's status only re-evaluates the button states.
        /// </summary>
        void HandleScaleStatusChanged (object sender, EventArgs e)
        {
            UpdateActionButtons();
        }

        /// <summary>
        /// Adds the reported weight to the session's job in progress, which may differ from the job
        /// on display, then reloads the table. Nothing happens when no job is in progress.
        /// </summary>
        void HandleScaleDeviceWeightUpdated (object sender, WeighingDevice.WeightUpdatedEventArgs e)
        {
            this.InvokeOnMainThread(delegate()
                {
                    var item = m_session.JobInProgress;
                    if (item != null)
                    {
                        m_session.Jobs.AddWeight(e.Weight.Weight, item);
                        tableView.ReloadData();
                        UpdateView();    
                    }
                });
        }
        
        /// <summary>
        /// Same as a weight update: the reported weight is added to the job in progress.
        /// </summary>
        void HandleScaleDeviceWeightAdded (object sender, WeighingDevice.WeightUpdatedEventArgs e)
        {
            this.InvokeOnMainThread(delegate()
            {
                var item = m_session.JobInProgress;
                if (item != null)
                {
                    m_session.Jobs.AddWeight(e.Weight.Weight, item);
                    tableView.ReloadData();
                    UpdateView();
                }
            });            
        }
        
        /// <summary>
        /// Subtracts by adding the negated weight. For example, a reported 12.5 becomes
        /// AddWeight(-12.5) on the job in progress.
        /// </summary>
        void HandleScaleDeviceWeightSubtraced (object sender, WeighingDevice.WeightUpdatedEventArgs e)
        {
            this.InvokeOnMainThread(delegate()
            {
                var item = m_session.JobInProgress;
                if (item != null)
                {
                    m_session.Jobs.AddWeight(-(e.Weight.Weight), item);
                    tableView.ReloadData();
                    UpdateView();
                }
            });            
        }       

        /// <summary>
        /// Copies the displayed job. On iPad the add job view is shown with its copy button
        /// enabled. On iPhone a CopyJob action is recorded on the session and the add job view is
        /// presented.
        /// </summary>
        void HandleBtnCopyClicked(object sender, EventArgs e)
        {
            this.InvokeOnMainThread(delegate {

                switch (UIDevice.CurrentDevice.UserInterfaceIdiom)
                {
                    case UIUserInterfaceIdiom.Pad:
                        var viewController = new AddJobView(m_session, true, m_job, null);
                        viewController.CopyButton.Hidden = false;
                        viewController.CopyButton.Enabled = true;
                        viewController.BackBtn.TouchUpInside += delegate
                        {
                            DismissPopOverOrModalView();
                        };

                        viewController.CopyButton.TouchUpInside += (createSender, createEventArgs) => {
                            // The new job number is a new GUID in its default 8-4-4-4-12
                            // hyphenated form, with its letters in upper case.
                            string id = Guid.NewGuid().ToString().ToUpper();
                            var createdJob = viewController.GetJobFromUserInputData();
                            createdJob.JobNumber = id;
                            // The copy is added to the session's jobs before its detail is shown,
                            // so the detail screen opens on a job the session already holds.
                            m_session.Jobs.Add(createdJob);
                            AppDelegateCommon.SharedInstance.ShowJobDetail(createdJob);
                            DismissPopOverOrModalView();
                        };

                        this.PresentViewController(viewController, true, null);
                        break;

                    case UIUserInterfaceIdiom.Phone:
                        m_session.SetActionJob(Dalvaria.WasteOnBoard.iPhone.JobDetailControllerAction.CopyJob);
                        this.PresentViewController(new AddJobView(m_session, true, m_job, null), true, null);
                        break;
                }
            });
        }
        
        /// <summary>
        /// Logs an analytics event, then resets the session's job in progress to uncompleted. That
        /// job is read at the moment the button is pressed.
        /// </summary>
        void HandleBtnResetToUncompletedTouchUpInside(object sender, EventArgs e)
        {
            var userName = m_session.DriverName;
            var viewName = this.GetType().Name;
            var actionName = "HandleBtnResetToUncompleteJobTouchUpInside";
            var label = "";

            GAI.SharedInstance.DefaultTracker.Send(GAIDictionaryBuilder.CreateEvent(userName, viewName, actionName, label).Build());

            var currentJob = m_session.JobInProgress;
            string errorMessage = TryJobOperation(() => m_session.ResetJobToUncomplete(currentJob));
                {
                    if (errorMessage == null)
                    {
                        // The buttons are refreshed first, so the job's new permissions show
                        // before the success HUD.
                        UpdateActionButtons();
						BTProgressHUD.ShowSuccessWithStatus("Job Uncompleted");

                        //Get the routeline and other cells into the correct state. Animation will execute e.g.'Updated 3 minutes ago...' to be 'Updated < 1 minute ago' 
                        //Update status on item cell.
                        NSIndexPath[] rows = 
                        { 
                            NSIndexPath.FromRowSection(0, (int)TableViewSource.Sections.GeneralInfo),
                            NSIndexPath.FromRowSection(0, (int)TableViewSource.Sections.SpentTime),
							NSIndexPath.FromRowSection(1, (int)TableViewSource.Sections.SpentTime),
                        };
                        // Reloads GeneralInfo row 0 and both SpentTime rows (section 5, rows 0 and
                        // 1).
                        tableView.ReloadRows(rows, UITableViewRowAnimation.Automatic);

                        UpdateView();
                    }
                    else
                    {
                        string status = "Error occurred in updating job status: " + errorMessage;
                        BigTed.BTProgressHUD.ShowErrorWithStatus (status); 
                    }
                }
        }

        /// <summary>
        /// Runs a change of the job's state; gives its error message, or null when it worked.
        /// </summary>
        private static string TryJobOperation(Action operation)
        {
            // Only ArgumentException is caught. For example, an operation throwing
            // ArgumentException("x") yields "x", while any other exception type reaches the
            // caller.
            try
            {
                operation();
                return null;
            }
            catch (ArgumentException ex)
            {
                return ex.Message;
            }
        }

        private string ReassignTo(Truck truck)
        {
            // Returns null on success, or the message of an ArgumentException raised by
            // ReassignJobToTruck.
            return TryJobOperation(() => m_session.ReassignJobToTruck(m_job, truck, true));
        }

        /// <summary>
        /// Offers the codes to pick from, and a choice without a code; picked gets the code and its text.
        /// </summary>
        private void ShowCodeListView(string title, List<Code> codes, string noCodeText, Func<string, string, bool> picked)
        {
            var sheet = UIAlertController.Create(title, null, UIAlertControllerStyle.ActionSheet);
            // Adds one action per code, in list order. Since C# 5 each foreach pass has its own
            // variable, so each action reports its own code.
            foreach (var code in codes)
                sheet.AddAction(UIAlertAction.Create(code.Description, UIAlertActionStyle.Default, _ => picked(code.Id, code.Description)));
            // The no-code choice passes an empty id and noCodeText as the text; failJob therefore
            // receives "" and "[No Code]".
            sheet.AddAction(UIAlertAction.Create(noCodeText, UIAlertActionStyle.Default, _ => picked("", noCodeText)));
            // Cancel closes the sheet without calling picked.
            sheet.AddAction(UIAlertAction.Create(TextConstants.GetText("Cancel"), UIAlertActionStyle.Cancel, null));
            PresentViewController(sheet, true, null);
        }

        /// <summary>
        /// Builds a one-button alert whose OK runs dismissed when one is given, and hands it to the
        /// app delegate to show instead of presenting it from this controller.
        /// </summary>
        private void alert(string title, string message, Action dismissed = null)
        {
            var alertController = UIAlertController.Create(title, message, UIAlertControllerStyle.Alert);
            alertController.AddAction(UIAlertAction.Create(TextConstants.GetText("OK"), UIAlertActionStyle.Default, _ => dismissed?.Invoke()));
            AppDelegateCommon.SharedInstance.ShowAlert(alertController);
        }

        /// <summary>
        /// The job's buttons follow what the job allows now.
        /// </summary>
        private void UpdateActionButtons()
        {
            // Returns early with no job, or before the outlets are connected, since btnComplete is
            // null until the view has loaded.
            if (m_job == null || btnComplete == null)
                return;
            // Each chained assignment gives the iPad button and its iPhone twin the same value.
            btnComplete.Enabled = btnCompleteIPhone.Enabled = m_job.AllowCompleteOrFail;
            btnFail.Enabled = btnFailIPhone.Enabled = m_job.AllowCompleteOrFail;
            btnResetToUncompleted.Enabled = btnResetToUncompletedIPhone.Enabled = m_job.AllowResetToUncompleted;
            // Reassign follows a session-wide permission, while the other buttons follow the job.
            btnReassign.Enabled = btnReassignIPhone.Enabled = m_session.AllowReassignJob;
            btnCopy.Enabled = m_job.AllowCopy;
        }

        /// <summary>
        /// Disposes each outlet it lists and sets it to null. Null checks on outlets elsewhere,
        /// such as btnComplete in UpdateActionButtons, then see them as gone.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (addrLine1 != null) { addrLine1.Dispose(); addrLine1 = null; }
            if (btnAcceptOperation != null) { btnAcceptOperation.Dispose(); btnAcceptOperation = null; }
            if (btnComplete != null) { btnComplete.Dispose(); btnComplete = null; }
            if (btnCompleteIPhone != null) { btnCompleteIPhone.Dispose(); btnCompleteIPhone = null; }
            if (btnCopy != null) { btnCopy.Dispose(); btnCopy = null; }
            if (btnFail != null) { btnFail.Dispose(); btnFail = null; }
            if (btnFailIPhone != null) { btnFailIPhone.Dispose(); btnFailIPhone = null; }
            if (btnReassign != null) { btnReassign.Dispose(); btnReassign = null; }
            if (btnReassignIPhone != null) { btnReassignIPhone.Dispose(); btnReassignIPhone = null; }
            if (btnRejectOperation != null) { btnRejectOperation.Dispose(); btnRejectOperation = null; }
            if (btnResetToUncompleted != null) { btnResetToUncompleted.Dispose(); btnResetToUncompleted = null; }
            if (btnResetToUncompletedIPhone != null) { btnResetToUncompletedIPhone.Dispose(); btnResetToUncompletedIPhone = null; }
            if (btnSendSms != null) { btnSendSms.Dispose(); btnSendSms = null; }
            if (btnTest != null) { btnTest.Dispose(); btnTest = null; }
            if (btnTotalWeight != null) { btnTotalWeight.Dispose(); btnTotalWeight = null; }
            if (cellDirection != null) { cellDirection.Dispose(); cellDirection = null; }
            if (cellGeneralInfo != null) { cellGeneralInfo.Dispose(); cellGeneralInfo = null; }
            if (cellPictures != null) { cellPictures.Dispose(); cellPictures = null; }
            if (cellTime != null) { cellTime.Dispose(); cellTime = null; }
            if (contactName != null) { contactName.Dispose(); contactName = null; }
            if (direction != null) { direction.Dispose(); direction = null; }
            if (docketNum != null) { docketNum.Dispose(); docketNum = null; }
            if (headerViewIPad != null) { headerViewIPad.Dispose(); headerViewIPad = null; }
            if (headerViewIPhone != null) { headerViewIPhone.Dispose(); headerViewIPhone = null; }
            if (imgJobOperationIcon != null) { imgJobOperationIcon.Dispose(); imgJobOperationIcon = null; }
            if (jobDate != null) { jobDate.Dispose(); jobDate = null; }
            if (jobNum != null) { jobNum.Dispose(); jobNum = null; }
            if (jobRouteLineNum != null) { jobRouteLineNum.Dispose(); jobRouteLineNum = null; }
            if (jobStatusDesc != null) { jobStatusDesc.Dispose(); jobStatusDesc = null; }
            if (jobStatusDescIPhone != null) { jobStatusDescIPhone.Dispose(); jobStatusDescIPhone = null; }
            if (jobStatusIcon != null) { jobStatusIcon.Dispose(); jobStatusIcon = null; }
            if (jobStatusIcon2 != null) { jobStatusIcon2.Dispose(); jobStatusIcon2 = null; }
            if (jobStatusIconIPhone != null) { jobStatusIconIPhone.Dispose(); jobStatusIconIPhone = null; }
            if (jobTime != null) { jobTime.Dispose(); jobTime = null; }
            if (jobTitle != null) { jobTitle.Dispose(); jobTitle = null; }
            if (jobTitleIPhone != null) { jobTitleIPhone.Dispose(); jobTitleIPhone = null; }
            if (labContactPhone2 != null) { labContactPhone2.Dispose(); labContactPhone2 = null; }
            if (labContainterAttributes != null) { labContainterAttributes.Dispose(); labContainterAttributes = null; }
            if (labJobNum != null) { labJobNum.Dispose(); labJobNum = null; }
            if (labJobOperationPrompt != null) { labJobOperationPrompt.Dispose(); labJobOperationPrompt = null; }
            if (lastUpdatedTime != null) { lastUpdatedTime.Dispose(); lastUpdatedTime = null; }
            if (serviceDesc != null) { serviceDesc.Dispose(); serviceDesc = null; }
            if (siteName != null) { siteName.Dispose(); siteName = null; }
            if (tableView != null) { tableView.Dispose(); tableView = null; }
            if (toolbar != null) { toolbar.Dispose(); toolbar = null; }
            if (viewJobOperation != null) { viewJobOperation.Dispose(); viewJobOperation = null; }
            if (wasteType != null) { wasteType.Dispose(); wasteType = null; }
        }

        private partial class TableViewSource : UITableViewSource
        {
            /// <summary>
            /// Back-reference to the owning controller, passed in by ViewDidLoad.
            /// </summary>
            private JobDetailView m_controller;
            private nfloat m_generalInfoHeight;
            private TimeSpentViewController m_timeSpent;
            private DangerousGoodsViewController m_dangerousGoods;
            private WasteDescriptionViewController m_wasteDescription;
            private TransporterViewController m_transporter;
            private ConsigneeViewController m_consignee;
            private PaymentDetailsCell m_paymentDetailsCell;
            private SignatureCell m_customerSignatureCell;
            private TipRecordEditorViewController2 m_tipRecordEditor;
            private ContentItemEditorViewController m_contentItemEditor;
            private UIImagePickerController m_imagePicker;
            /// <summary>
            /// This popover field belongs to the table source and is separate from the controller's
            /// own m_popOver.
            /// </summary>
            private UIPopoverController m_popOver;
            private SelectAttachmentTypeViewController m_attachmentEditor;
            private AddBinViewController m_addBinViewController;
            private UIButton m_editBinSerialTrackingRecButton;
            private UIButton m_paymentButton;
            private UIButton m_addTipRecordButton;
            private UIButton m_addBinContentButton;
            private UIButton m_takePicButton;
            private UIButton m_addAttachmentButton;
            private UIButton m_addBinDelivery;
            private UIButton m_addBinRemoval;
            private const int SectionHeaderHeight = 50;

            /// <summary>
            /// Keeps the controller so the source can reach its job, session and table.
            /// </summary>
            public TableViewSource(JobDetailView controller)
            {
                m_controller = controller;
            }

            private static int SectionFooterHeight = 0;

            /// <summary>
            /// Each member's value is a table section index, and the NSIndexPath.FromRowSection
            /// calls above use those values: Alerts is 0, GeneralInfo 1 and so on up to Logs at 22.
            /// Reordering or inserting members changes every one of those index paths.
            /// </summary>
            public enum Sections
            {
                Alerts,
                GeneralInfo,
                RelatedJobs,
                OnlineAttachments,
                AlternateRef,
                SpentTime,
                DangerousGoods,
                WasteDescription,
                PaymentDetails,
                CustomerSignature,
                Transporter,
                Consignee,
                SpecialEquiptments,
                AdditionalHelpers,
                CheckList,
                PickupBin,
                ContentMaterial,
                BinSerialTracking,
                BinTrackingDelivery,
                BinTrackingRemoval,
                TipRecord,
                Pictures,
                Logs,
                /// <summary>
                /// Being last, its value of 23 equals the number of real sections before it, so new
                /// sections belong above it.
                /// </summary>
                NumberOfSections,
            }
        }
    }
}
