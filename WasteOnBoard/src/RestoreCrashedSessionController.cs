using System;
using System.ComponentModel;

using Foundation;
using UIKit;

namespace WasteOnBoard
{
	[Foundation.Register("RestoreCrashedSessionController")]
    public partial class RestoreCrashedSessionController : UIKit.UIViewController
    {
        #region Constructors

        /// <summary>
        /// Name of the nib the base constructor loads, spaces included.
        /// </summary>
        private const string ViewName = "Restore crash";

		BackgroundWorker m_worker;
		Dalvaria.WasteOnBoard.Model.Session _session;

		/// <summary>
		/// The crashed session to restore; set before the view appears.
		/// </summary>
		public Dalvaria.WasteOnBoard.Model.Session Session { set { _session = value; } }

        public RestoreCrashedSessionController()
            : base(ViewName, null)
        {
		}

        #endregion
        
        #region Lifecycle
        public override void DidReceiveMemoryWarning ()
        {
            // Releases the view if it doesn't have a superview.
            base.DidReceiveMemoryWarning ();
			Tool.EntryPoint();          
            // Release any cached data, images, etc that aren't in use.
        }
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			Tool.EntryPoint();

			m_worker = new BackgroundWorker ();
			// Runs the restore off the main thread; the session must be assigned before the view
			// appears.
			m_worker.DoWork += (sender, e) => _session.Resume (true);
			// BackgroundWorker raises completion on the context that started it, which here is the
			// main thread from ViewDidAppear.
			m_worker.RunWorkerCompleted += (sender, e) =>
			{
				if (Done != null)
				{
					// Done is raised even when the restore threw, because the handler never checks
					// e.Error.
					Done (this, EventArgs.Empty);
				}
			};
		}
        
        public override void ViewDidUnload ()
		{
			Tool.EntryPoint();
            // Clear any references to subviews of the main view in order to
            // allow the Garbage Collector to collect them sooner.
            ReleaseDesignerOutlets();
            base.ViewDidUnload ();
        }

		public override void ViewDidAppear(bool animated)
		{
			base.ViewDidAppear(animated);
			Tool.EntryPoint();
			// Starts the work on the first appearance. A worker that is still busy is not started
			// again, but a later appearance after it finishes runs the restore once more.
			if (!m_worker.IsBusy)
				m_worker.RunWorkerAsync();
		}
        #endregion

        #region View EventArgs

        public event EventHandler Done;

        #endregion

		void ReleaseDesignerOutlets ()
		{
		}
    }
}
