using System;
using System.Collections.Generic;
using System.Linq;
using UIKit;
using Dalvaria.WasteOnBoard.Model.Attachment;

namespace WasteOnBoard.DORBENO.Instruction
{
	/// <summary>
	/// The cell made in code for a screen's pictures, and the pictures it shows as the model's
	/// Picture items.
	/// </summary>
	public partial class ImageSlideShowCell
	{
		private readonly Dictionary<string, long?> _pictureIds = new Dictionary<string, long?>();

		public ImageSlideShowCell(bool enabled) : base(UITableViewCellStyle.Default, Key.ToString())
		{
			_enabled = enabled;
			_pictures = new List<string>();
			_btnContentImg = new UIButton();
			_btnDelete = new UIButton();
			_btnNext = new UIButton();
			_btnPrev = new UIButton();
			_imgContent = new UIImageView();
			foreach (var view in new UIView[] { _imgContent, _btnContentImg, _btnDelete, _btnPrev, _btnNext })
				ContentView.AddSubview(view);
			_btnPrev.TouchUpInside += (s, e) => ShowPrevImage();
			_btnNext.TouchUpInside += (s, e) => ShowNextImage();
			_btnContentImg.TouchUpInside += (s, e) =>
			{
				if (TapEnable)
					OpenCamera();
			};
			_imgContent.AddGestureRecognizer(new UILongPressGestureRecognizer(r => DeleteImage()));
		}

		/// <summary>The cell itself, to be shown in a card.</summary>
		public UIView View
		{
			get { return this; }
		}

		/// <summary>Whether a tap on the picture opens the camera.</summary>
		public bool TapEnable { get; set; }

		/// <summary>Asks for the picture on screen to be deleted.</summary>
		public event EventHandler<DeleteEventArgs> OnPictureLongPress
		{
			add { ImageDeleteHandler += value; }
			remove { ImageDeleteHandler -= value; }
		}

		/// <summary>Adds a picture the model holds under that id.</summary>
		public void AddPicture(string imageFile, long? id)
		{
			_pictureIds[imageFile] = id;
			AddImage(imageFile);
		}

		/// <summary>Shows the first picture.</summary>
		public void ShowPictures()
		{
			_positionImage = 0;
			UpdateNavigationButton();
			UpdateDeleteButton();
			UpdateView();
		}

		public IEnumerable<Picture> GetPictures()
		{
			return GetPicturesFilename().Select(file =>
			{
				var picture = new Picture { LocalFilename = file, FileName = file };
				long? id;
				if (_pictureIds.TryGetValue(file, out id) && id != null)
					picture.Id = id;
				return picture;
			}).ToList();
		}

		/// <summary>The files of the pictures shown, without the default image.</summary>
		public string[] GetPicturesFilename()
		{
			return _pictures.Where(file => file != DefaultImage).ToArray();
		}
	}
}
