/*
 * Lists a started job's picture in the PictureViewController's collection and checks its cell. It
 * then taps the add button and expects a camera picker presented on Parent, which is dismissed
 * once an image is picked. Everything runs inside MainLoopRun.Run.
 */
using System.IO;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Attachment;
using Foundation;
using UIKit;
using WasteOnBoard.JobDetail.Attachment;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class PictureListTests
	{
		[Fact]
		public void TheJobsPicturesAreListedAndTheCameraOpensFromTheAddButton()
		{
			MainLoopRun.Run("picture list", () => {
				var session = new Session(FakeSessionDal.Create());
				// AttachmentDataPath points at the temp folder, a directory that exists on every
				// run.
				session.AttachmentDataPath = Path.GetTempPath();
				var job = new Job { JobNumber = "J1", RouteId = 1 };
				session.Jobs.AddRange(new[] { job });
				// The new AppDelegateCommon is not kept; only its Session assignment matters here.
				new AppDelegateCommon().Session = session;
				session.StartJob(job);
				job.Pictures.Add(new Picture { FileName = "Bin front", LocalFilename = "/tmp/bin-front.jpg" });

				var parent = new UIViewController();
				var controller = new PictureViewController { Parent = parent, Session = session, Job = job };
				var collection = controller.View.Subviews.OfType<UICollectionView>().Single();
				Assert.Equal(1, (int)collection.Source.GetItemsCount(collection, 0));
				var cell = (PictureCell)collection.Source.GetCell(collection, NSIndexPath.FromItemSection(0, 0));
				// The cell's last label holds the picture's FileName, and the cell's single button
				// is visible.
				Assert.Equal("Bin front", cell.Subviews.OfType<UILabel>().Last().Text);
				Assert.False(cell.Subviews.OfType<UIButton>().Single().Hidden);

				var add = controller.View.Subviews.OfType<UIButton>().Single();
				Assert.True(add.Enabled);
				add.SendActionForControlEvents(UIControlEvent.TouchUpInside);
				// The add button presents the picker on the controller given as Parent, so that is
				// where it is looked for.
				var picker = Assert.IsType<UIImagePickerController>(parent.PresentedViewController);
				Assert.Equal(UIImagePickerControllerSourceType.Camera, picker.SourceType);
				picker.Pick(new UIImage("bin.jpg"));
				Assert.Null(parent.PresentedViewController);
			});
		}
	}
}
