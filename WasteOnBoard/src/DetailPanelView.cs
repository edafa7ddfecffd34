using System;

using Foundation;
using UIKit;
using WasteOnBoard.JobList;
using Model = Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.JobDetail;
using WasteOnBoard.Map;
using WasteOnBoard;

namespace WasteOnBoard
{
    /// <summary>
    /// This navigation controller hosts the detail area and swaps between map, job detail, activity
    /// and waste disposal views.
    /// </summary>
    [Foundation.Register ("DetailPanelView")]
    public class DetailPanelView : UIKit.UINavigationController
    {
        #region Constant
        const string ViewName = "DetailPanelView";
        #endregion

        #region Public Enum
        /// <summary>
        /// Only Map and JobDetailInfo are tracked here. Activity and disposal views have no
        /// ViewMode value of their own.
        /// </summary>
        public enum ViewMode {
            Map, JobDetailInfo
        }
        #endregion

        #region Public Methods

        public ViewMode CurrentView {
            private set;
            get;
        }

        /// <summary>
        /// Width of the panel in preview, beside the sidebar; full display asks its size through LayoutFull.
        /// </summary>
        public const float Width = 320;

        public enum State {
            Preview, Full
        }

        public class LayoutEventArgs : EventArgs {
            public System.Drawing.SizeF Size { get; set; }
        }

        /// <summary>
        /// Asked for the panel's size when it goes to the matching display state.
        /// </summary>
        public event EventHandler<LayoutEventArgs> LayoutPreview;
        public event EventHandler<LayoutEventArgs> LayoutFull;

        State _displayState;

        /// <summary>
        /// Setting it sizes the panel's view from the handler of the matching layout event.
        /// </summary>
        public State DisplayState {
            get { return _displayState; }
            set {
                _displayState = value;
                var args = new LayoutEventArgs { Size = new System.Drawing.SizeF(Width, (float)View.Frame.Height) };
                var handler = value == State.Preview ? LayoutPreview : LayoutFull;
                if (handler != null)
                    handler(this, args);
                View.Frame = new CoreGraphics.CGRect(View.Frame.X, View.Frame.Y, args.Size.Width, args.Size.Height);
            }
        }

        // The main constructor is used when creating the controller from code
        public DetailPanelView (IntPtr handle) : base (handle)
        {
            Initialize ();
        }
        
        // The constructor used when creating the view from the NIB file
        [Foundation.Export("initWithCoder:")]
        public DetailPanelView (Foundation.NSCoder coder) : base (coder)
        {
            Initialize ();
        }
        
        // This helps us detect forgetten constructors ;-)
        public DetailPanelView () : base ()
        {
            Initialize ();
        }

        /// <summary>
        /// This can be set from outside but is only readable inside this class, where it is called
        /// to refresh the job list.
        /// </summary>
        public Action RefreshJobList {
            private get;
            set;
        }
            

        /// <summary>
        /// The panel opens on the map.
        /// </summary>
        void Initialize () {
            m_mapView = new Map.MapViewController ();
            PushViewController (m_mapView, false);
            CurrentView = ViewMode.Map;
        }
       
       
        /// <summary>
        /// The panel shows the job's detail (one job detail screen, given each job in turn).
        /// </summary>
        public void SwitchToJobDetail(Model.Job job)
        {
            if (m_JobDetailController == null)
                m_JobDetailController = new JobDetailController { Parent = Parent, RefreshJobList = RefreshJobList };
            m_JobDetailController.Session = m_session;
            m_JobDetailController.Job = job;
            SwitchUiView(m_JobDetailController);
            CurrentView = ViewMode.JobDetailInfo;
        }

        /// <summary>
        /// Back to the map, with the job (when one is given) as the selected one.
        /// </summary>
        public void SwitchToMapDetail(Model.Job job)
        {
            SwitchUiView (m_mapView);
            CurrentView = ViewMode.Map;
            if (job != null)
                m_mapView.OnJobSelected (job);
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        public void SwitchToActivityDetail(Model.Activity.BaseActivity ba,
			Action<Model.Activity.BaseActivity, bool> listClick)
        {
            this.CreateOrUpdateActivityRecorderDetailViewController(ba, listClick);
        }

        /// <summary>
        /// One activity detail screen is kept and shows the activity given.
        /// </summary>
        void CreateOrUpdateActivityRecorderDetailViewController(
			Model.Activity.BaseActivity ba,
			Action<Model.Activity.BaseActivity, bool> listClick)
        {
            if (m_activityDetail == null)
                m_activityDetail = new DORBENO.Activity.ActivityRecorderDetailViewController();
            m_activityDetail.Load(ba, listClick);
            SwitchUiView(m_activityDetail);
        }

 
        public void SwitchToWasteDisposalDetail(Model.WasteDisposal.WasteDisposalInformation information)
        {
        }

        /// <summary>
        /// The panel shows the target alone.
        /// </summary>
        void SwitchUiView(UIViewController target, bool animated = true) {
            if (TopViewController != target)
                SetViewControllers (new [] { target }, animated);
        }

        Model.Session m_session;

        /// <summary>
        /// The session whose jobs the panel shows; the job it selects is shown.
        /// </summary>
        public Model.Session Session { 
            set {
                m_mapView.Session = value;
                if (m_session == value)
                    return;
                if (m_session != null)
                    m_session.SelectedJobChanged -= HandleSessionSelectedJobChanged;
                m_session = value;
                if (m_session != null)
                    m_session.SelectedJobChanged += HandleSessionSelectedJobChanged;
            }
        }

        /// <summary>
        /// Another job selected (on the map, the next or previous job) while a job's detail is
        /// shown: the panel shows that one.
        /// </summary>
        void HandleSessionSelectedJobChanged (object sender, EventArgs e) {
            var job = m_session.SelectedJob;
            if (job != null && CurrentView == ViewMode.JobDetailInfo)
                InvokeOnMainThread(() => SwitchToJobDetail(job));
        }

        private Map.MapViewController m_mapView;
        public Map.MapViewController Map {
            get { return this.m_mapView; }
        }
        
        /// <summary>
        /// Parent is write-only from outside. Because it hides UIViewController's own Parent
        /// member, accessing it through a DetailPanelView reference reaches this property, not the
        /// base one.
        /// </summary>
        public UIViewController Parent { set; private get; }

        private JobDetailController m_JobDetailController;
        public JobDetailController JobDetail {
            get { return this.m_JobDetailController; }
        }
        #endregion

        DORBENO.Activity.ActivityRecorderDetailViewController m_activityDetail = null;
        WasteOnBoard.WasteDisposalDetail.WasteDisposalDetailViewController m_wasteDisposalDetailViewController;

        UIView __mt_view;

        /// <summary>
        /// This is bound to the Interface Builder "view" outlet and stored in __mt_view.
        /// </summary>
        [Foundation.Connect ("view")]
        private UIView view {
            get { return this.__mt_view; }
            set { this.__mt_view = value; }
        }
    }
}
