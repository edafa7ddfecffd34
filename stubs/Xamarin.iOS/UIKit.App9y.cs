// Stands in for the UIKit, Foundation and MobileCoreServices members the job's picture list uses
// (PictureViewController): alert text fields, image scaling and JPEG data, modal presentation,
// the picked movie's URL, the file manager's copy and the uniform type for images. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public enum UIAlertViewStyle { Default, SecureTextInput, PlainTextInput, LoginAndPasswordInput }

	public partial class UIAlertView
	{
		readonly List<UITextField> textFields = new List<UITextField>();
		UIAlertViewStyle alertViewStyle;

		/// <summary>The style decides how many text fields the alert holds: none, one or two.</summary>
		public UIAlertViewStyle AlertViewStyle {
			get => alertViewStyle;
			set {
				alertViewStyle = value;
				textFields.Clear();
				var count = value == UIAlertViewStyle.Default ? 0 : value == UIAlertViewStyle.LoginAndPasswordInput ? 2 : 1;
				for (int i = 0; i < count; i++)
					textFields.Add(new UITextField());
			}
		}

		public UITextField GetTextField(nint textFieldIndex) => textFields[(int)textFieldIndex];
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

	public partial class UIViewController
	{
		public void PresentModalViewController(UIViewController modalViewController, bool animated) =>
			PresentViewController(modalViewController, animated, null);
	}

	public partial class UICollectionView
	{
		public virtual bool AllowsMultipleSelection { get; set; }
	}

	public partial class UIControl
	{
		public virtual UIControlState State =>
			(Highlighted ? UIControlState.Highlighted : 0) | (Enabled ? 0 : UIControlState.Disabled) | (Selected ? UIControlState.Selected : 0);
	}

	public partial class UIImagePickerController
	{
		public static readonly NSString MediaURL = new NSString("UIImagePickerControllerMediaURL");
	}

	public partial class UIImagePickerMediaPickedEventArgs
	{
		public NSUrl MediaUrl => Info?[(NSObject)UIImagePickerController.MediaURL] as NSUrl;
	}
}

namespace Foundation
{
	public partial class NSMutableDictionary
	{
		public void SetValueForKey(NSObject value, NSString key) => items[key] = value;
	}

	public partial class NSObject
	{
		/// <summary>Wraps a .NET value: strings as NSString, numbers and booleans as NSNumber.</summary>
		public static NSObject FromObject(object obj)
		{
			if (obj == null || obj is NSObject)
				return (NSObject)obj;
			if (obj is string s)
				return new NSString(s);
			if (obj is bool || obj is IConvertible)
				return new NSNumber(obj);
			throw new ArgumentException("Cannot wrap a " + obj.GetType() + " in an NSObject");
		}
	}

	/// <summary>The real file system.</summary>
	public partial class NSFileManager : NSObject
	{
		public static NSFileManager DefaultManager { get; } = new NSFileManager();

		/// <summary>Copies the file; false with the error when it fails.</summary>
		public bool Copy(NSUrl srcUrl, NSUrl dstUrl, out NSError error)
		{
			error = null;
			try {
				File.Copy(srcUrl.Path, dstUrl.Path);
				return true;
			} catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException) {
				error = new NSError(new NSString("NSCocoaErrorDomain"), 4);
				return false;
			}
		}
	}
}

namespace MobileCoreServices
{
	public static partial class UTType
	{
		public const string Image = "public.image";
	}
}
