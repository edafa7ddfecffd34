// Stand-in for Xamarin.iOS: UIKit images, image views and the image picker. An image is its file: nothing is
// decoded or drawn. The camera or photo library delivers nothing unless fed a picture with Pick.
using System;
using System.Collections.Generic;
using System.IO;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public partial class UIImage : NSObject
	{
		public UIImage(CGSize size) { Size = size; }
		public UIImage(string filename) { FileName = filename; }

		public string FileName { get; }
		public CGSize Size { get; }
		public UIEdgeInsets CapInsets { get; private set; }
		public UIImageResizingMode ResizingMode { get; private set; }

		/// <summary>Null when the file does not exist (images are not shipped).</summary>
		public static UIImage FromFile(string filename) => filename != null && File.Exists(Path.Combine(NSBundle.MainBundle.BundlePath, filename)) ? new UIImage(filename) : null;
		public static UIImage FromBundle(string name) => FromFile(name);

		public UIImage CreateResizableImage(UIEdgeInsets capInsets, UIImageResizingMode resizingMode) =>
			new UIImage(FileName) { CapInsets = capInsets, ResizingMode = resizingMode };
	}

	public partial class UIImage
	{
		/// <summary>The older form of CreateResizableImage: the caps are the left and top widths, mirrored right and bottom.</summary>
		public UIImage StretchableImage(nint leftCapWidth, nint topCapHeight) =>
			CreateResizableImage(new UIEdgeInsets(topCapHeight, leftCapWidth, topCapHeight, leftCapWidth), UIImageResizingMode.Stretch);
	}

	public partial class UIImage
	{
		UIImage(string filename, CGSize size) { FileName = filename; Size = size; }

		/// <summary>The same picture at another size; nothing is redrawn.</summary>
		public UIImage Scale(CGSize newSize) => new UIImage(FileName, newSize);

		/// <summary>The picture's file as it is (no pixels are encoded), or no bytes without a file.</summary>
		public NSData AsJPEG(nfloat compressionQuality)
		{
			var path = FileName == null ? null : Path.Combine(NSBundle.MainBundle.BundlePath, FileName);
			return path != null && File.Exists(path) ? NSData.FromFile(path) : new NSData(new byte[0]);
		}
	}

	public partial class UIImage
	{
		/// <summary>A picture made from image bytes: none without bytes; nothing is decoded.</summary>
		public static UIImage LoadFromData(NSData data) => data == null || data.Length == 0 ? null : new UIImage(CGSize.Empty);
	}

	public partial class UIImage
	{
		public UIImageRenderingMode RenderingMode { get; private set; }

		public UIImage ImageWithRenderingMode(UIImageRenderingMode renderingMode)
		{
			var image = (UIImage)MemberwiseClone();
			image.RenderingMode = renderingMode;
			return image;
		}
	}

	public partial class UIImageView : UIView
	{
		public UIImageView() { }
		public UIImageView(CGRect frame) : base(frame) { }
		public UIImageView(UIImage image) { Image = image; if (image != null) Frame = new CGRect(CGPoint.Empty, image.Size); }
		public virtual UIImage Image { get; set; }
	}

	public enum UIImageRenderingMode { Automatic, AlwaysOriginal, AlwaysTemplate }

	public enum UIImageResizingMode { Tile, Stretch }

	/// <summary>The camera or photo library: delivers nothing unless fed a picture with Pick.</summary>
	public partial class UIImagePickerController : UINavigationController
	{
		public static readonly NSString OriginalImage = new NSString("UIImagePickerControllerOriginalImage");
		public static readonly NSString EditedImage = new NSString("UIImagePickerControllerEditedImage");
		public static readonly NSString MediaType = new NSString("UIImagePickerControllerMediaType");

		/// <summary>Which sources this device has: none unless a setting adds them.</summary>
		public static readonly HashSet<UIImagePickerControllerSourceType> AvailableSources = new HashSet<UIImagePickerControllerSourceType>();
		public static bool IsSourceTypeAvailable(UIImagePickerControllerSourceType sourceType) => AvailableSources.Contains(sourceType);

		public UIImagePickerControllerSourceType SourceType { get; set; }
		public UIImagePickerControllerCameraCaptureMode CameraCaptureMode { get; set; }
		public string[] MediaTypes { get; set; }

		public event EventHandler<UIImagePickerMediaPickedEventArgs> FinishedPickingMedia;
		public event EventHandler Canceled;

		/// <summary>Hands the picker a picture, as the user taking or choosing one would.</summary>
		public void Pick(UIImage image)
		{
			var info = NSDictionary.FromObjectAndKey(image, OriginalImage);
			FinishedPickingMedia?.Invoke(this, new UIImagePickerMediaPickedEventArgs(info));
		}

		public void Cancel() => Canceled?.Invoke(this, EventArgs.Empty);
	}

	public partial class UIImagePickerController
	{
		public static readonly NSString MediaURL = new NSString("UIImagePickerControllerMediaURL");
	}

	public enum UIImagePickerControllerCameraCaptureMode { Photo, Video }

	public enum UIImagePickerControllerSourceType { PhotoLibrary, Camera, SavedPhotosAlbum }

	public partial class UIImagePickerMediaPickedEventArgs : EventArgs
	{
		public UIImagePickerMediaPickedEventArgs(NSDictionary info) { Info = info; }
		public NSDictionary Info { get; }
		public UIImage OriginalImage => Info?[(NSObject)UIImagePickerController.OriginalImage] as UIImage;
		public UIImage EditedImage => Info?[(NSObject)UIImagePickerController.EditedImage] as UIImage;
		public NSString MediaType => Info?[(NSObject)UIImagePickerController.MediaType] as NSString;
	}

	public partial class UIImagePickerMediaPickedEventArgs
	{
		public NSUrl MediaUrl => Info?[(NSObject)UIImagePickerController.MediaURL] as NSUrl;
	}
}
