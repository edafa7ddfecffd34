using System;
using System.IO;
using UIKit;

namespace WasteOnBoard.Util
{
	public static partial class MyHelper
	{
		/// <summary>Whether the device has a camera of its own to take pictures with.</summary>
		public static bool GpsTrackHasInternalCamera
		{
			get { return UIImagePickerController.IsSourceTypeAvailable(UIImagePickerControllerSourceType.Camera); }
		}

		static SharedImagePicker s_sharedPickerController;

		/// <summary>The one image picker the attachment screens share, made on first use.</summary>
		public static SharedImagePicker SharedPickerController
		{
			get { return s_sharedPickerController ?? (s_sharedPickerController = new SharedImagePicker()); }
		}
	}

	/// <summary>
	/// A photo library picker shown over any screen; the picture it gets is kept as a JPEG file.
	/// </summary>
	public class SharedImagePicker
	{
		UIImagePickerController m_picker;

		/// <summary>The file the last saved picture was written to; null before one is saved.</summary>
		public string ImagePath { get; private set; }

		public event EventHandler ImageSaved;

		/// <summary>Where the last picture came from: the library or the camera.</summary>
		public UIImagePickerControllerSourceType SourceType { get; private set; } = UIImagePickerControllerSourceType.PhotoLibrary;

		public void ShowInController(UIViewController controller, UIImagePickerControllerSourceType source)
		{
			SourceType = source;
			ShowInController(controller);
			m_picker.SourceType = source;
		}

		public void ShowInController(UIViewController controller)
		{
			if (m_picker == null)
			{
				m_picker = new UIImagePickerController { SourceType = SourceType };
				m_picker.FinishedPickingMedia += (s, e) =>
				{
					m_picker.DismissViewController(true, null);
					SaveImage(e.EditedImage ?? e.OriginalImage);
				};
				m_picker.Canceled += (s, e) => m_picker.DismissViewController(true, null);
			}
			controller.PresentViewController(m_picker, true, null);
		}

		/// <summary>Writes the picture as a JPEG into Documents; returns its file name there.</summary>
		public string SaveToDocuments(UIImage image)
		{
			var name = "picture-" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".jpg";
			using (var data = image.AsJPEG(0.5f))
				File.WriteAllBytes(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), name), data.ToArray());
			return name;
		}

		public void SaveImage(UIImage image)
		{
			if (image == null)
				return;
			var path = Path.Combine(Dalvaria.WasteOnBoard.Model.Device.TmpDir, "attachment-" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg");
			using (var data = image.AsJPEG(0.5f))
				File.WriteAllBytes(path, data.ToArray());
			ImagePath = path;
			ImageSaved?.Invoke(this, EventArgs.Empty);
		}
	}
}
