using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.DORBENO.CKControllers
{
    public partial class CKWasteDisposalConventional
    {
        /// <summary>"Plan" or "Map": what the detail card shows before a plan is chosen.</summary>
        public string DefaultPlan { get; private set; }

        private string _defaultMap;

        /// <summary>
        /// The session's jobs changed: the collection list shows them again.
        /// </summary>
        private void ConventionalCollectionChanged(object sender, CollectionUpdatedArgs e)
        {
            InvokeOnMainThread(() => ((CKSideBar)Master).Content.TableView.ReloadData());
        }

        /// <summary>
        /// Log off deletes the collection screens: whatever this controller presents is dismissed.
        /// </summary>
        private void ReleaseLogOffController(NSNotification notification)
        {
            if (PresentedViewController != null)
                DismissViewController(false, null);
        }

        /// <summary>
        /// Tells the controllers shown in the detail that the target they show details in changes.
        /// </summary>
        private void ShowDetailTargetDidChange()
        {
            NSNotificationCenter.DefaultCenter.PostNotificationName("UIViewControllerShowDetailTargetDidChangeNotification", this, null);
        }

        /// <summary>
        /// Called before the presented table is dismissed: ends any editing in progress.
        /// </summary>
        [Export("prepareForTransition")]
        private void PrepareForTransition()
        {
            View.EndEditing(true);
        }
    }
}
