/*
 * A card that shows one picture at a time from a list of file names, with previous/next stepping,
 * adding, replacing and removing. _positionImage indexes _pictures; mutating methods adjust it and
 * redraw through UpdateView. UpdateView loads the file from the documents folder and falls back to
 * DefaultImage. When deleting would empty the list, DefaultImage is put back as a placeholder, and
 * AddImage drops that placeholder before storing the first real picture. Button states are kept
 * separately by UpdateNavigationButton, UpdateDeleteButton and SetupButtons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.DORBENO.Instruction
{
	[Register("ImageSlideShowCell")]
	public partial class ImageSlideShowCell : UITableViewCell, IUpdatableView
	{
		#region Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<string> _pictures = new List<string>();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _enabled;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Action _showCamera;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<string> _originalPictures;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _modified;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UIButton _btnContentImg;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UIButton _btnDelete;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UIButton _btnNext;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UIButton _btnPrev;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UIImageView _imgContent;
		private const string LogSource = "ImageslideshowCell";
		public static readonly NSString Key = new NSString("ImageSlideShowCell");
		public static readonly UINib Nib;
		public const string DefaultImage = "DefaultImage.png";
		/// <summary>
		/// Index of the shown picture in _pictures, starting at 0. Callers of RefreshImage must
		/// pass an index inside the list, because UpdateView indexes _pictures with it.
		/// </summary>
		private int _positionImage;

		#endregion

		#region Constructors

		static ImageSlideShowCell()
		{
			Nib = UINib.FromName("ImageSlideShowCell", NSBundle.MainBundle);
		}

		public ImageSlideShowCell(IntPtr handle) : base(handle)
		{
		}

		#endregion

		#region Events

		private event EventHandler<DeleteEventArgs> ImageDeleteHandler;

		#endregion

		#region Properties

		private List<string> Pictures
		{
			// Replaces the list and redraws at the current index.
			set {  _pictures = value; UpdateView(); }
		}

		public bool Enabled
		{
			set { _enabled = value; }
		}

		private Action ShowCamera
		{
			set { _showCamera = value; }
		}

		public List<string> OriginalPictures
		{
			get { return _originalPictures; }
			private set { _originalPictures = value; }
		}

		public bool Modified
		{
			set { _modified = value; }

		}

		#endregion

		#region Private methods

		private void OpenCamera()
		{
			_showCamera?.Invoke();
		}
		#endregion Private methods

		#region Public methods
		public void ShowPrevImage()
		{
			// At index 0 nothing changes. Otherwise it steps back, refreshes the button states and
			// redraws.
			if (_positionImage != 0)
			{
				_positionImage--;
				UpdateNavigationButton();
				UpdateView();
			}
		}

		public void ShowNextImage()
		{
			// Stops at the last index. For example, with 3 pictures it moves from 1 to 2 but never
			// past 2.
			if (_positionImage < _pictures.Count - 1)
			{
				_positionImage++;
				UpdateNavigationButton();
				UpdateView();
			}
		}

		private void UpdateDeleteButton()
		{
			// The delete button is visible whenever the list has any entry, including the
			// DefaultImage placeholder. SetupButtons then refreshes the camera callback.
			if (_pictures.Count >= 1)
			{
				_btnDelete.Hidden = false;
				SetupButtons();
			}
			else
			{
				_btnDelete.Hidden = true;
			}
		}

		private void UpdateNavigationButton()
		{
			// Next is disabled on the last picture (a single picture is always the last), and Prev
			// on the first. For example, 3 pictures at index 1 enables both.
			if ((_pictures.Count == 1) || (_positionImage == _pictures.Count - 1))
			{
				_btnNext.Enabled = false;
			}
			else
			{
				_btnNext.Enabled = true;
			}

			if (_positionImage == 0)
			{
				_btnPrev.Enabled = false;
			}
			else
			{
				_btnPrev.Enabled = true;
			}
		}

		public void RefreshImage(int position)
		{
			_positionImage = position;
			UpdateView();

		}
		public void DeleteImage(string imageFile)
		{
			// Removes the first entry equal to the name. An emptied list gets DefaultImage through
			// AddImage, which also resets the index and marks the cell modified. Otherwise the
			// view stays at index 0 or steps back one. For example, deleting the third of 3
			// pictures while at index 2 moves to index 1.
			_pictures.Remove(imageFile);
			if (_pictures.Count == 0)
			{
				AddImage(DefaultImage);
			}
			else
			{
				UpdateDeleteButton();
				if (_positionImage == 0)
				{
					UpdateNavigationButton();
					UpdateView();
				}
				else
				{
					ShowPrevImage();
				}
			}

		}

		public void AddImage(string imageFile)
		{
			// Marks the cell modified, drops a leading placeholder, appends the new name and jumps
			// to it. For example, [DefaultImage] plus "a.jpg" gives ["a.jpg"] at index 0.
			_modified = true;
			if (_pictures.Count > 0 && _pictures[0] == DefaultImage)
			{
				_pictures.Clear();
			}
			_pictures.Add(imageFile);
			_positionImage = _pictures.Count - 1;
			SetupButtons();
			UpdateView();
		}

		public void UpdateImage(string imageFile, int position)
		{
			// Swaps the name at position for imageFile; ElementAt throws when the position is
			// outside the list. The shown index does not change.
			_pictures.Remove(_pictures.ElementAt(position));
			_pictures.Insert(position, imageFile);
			UpdateView();
		}

		private void DeleteImage()
		{
			// Only raises ImageDeleteHandler with the shown picture's name; the list itself is not
			// changed here.
			ImageDeleteHandler?.Invoke(this, new DeleteEventArgs(_pictures[_positionImage]));
		}

		#endregion

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();

			// The image view stays hidden until the first UpdateView.
			_imgContent.Hidden = true;
			_imgContent.Layer.BorderColor = UIColor.LightGray.CGColor;
			_imgContent.Layer.BorderWidth = 1;
			_imgContent.Layer.CornerRadius = 5;
			_imgContent.ClipsToBounds = true;
			UpdateDeleteButton();
		}

		public void UpdateView()
		{
			if (_pictures.Count > 0)
			{
				// A file that fails to load is shown as DefaultImage.
				_imgContent.Image = IPhoneUtility.LoadImageFromDocuments(_pictures[_positionImage]) ?? IPhoneUtility.LoadImageFromDocuments(DefaultImage);
			}
			else
			{
				_imgContent.Image = IPhoneUtility.LoadImageFromDocuments(DefaultImage);
			}
			_imgContent.Hidden = false;

		}

		private void SetupButtons()
		{
			// The camera callback is set only when the cell is enabled and the list does not hold
			// exactly one entry. Otherwise it is cleared, and OpenCamera does nothing.
			if (_enabled && _pictures.Count != 1)
			{
				ShowCamera = OpenCamera;
			}
			else
			{
				ShowCamera = null;
			}
		}

		#region Inner native classes

		public class Builder
		{
			#region Fields

			private IEnumerable<string> _images;
			private bool? _enabled;
			private Action _showCamera;

			#endregion

			public Builder()
			{
				
			}		
		}

		#endregion
		#region Outlets

		[Outlet]
		private UIButton btnContentImg
		{
			get { return _btnContentImg; }
			set { _btnContentImg = value; }
		}

		[Outlet]
		private UIButton btnDelete
		{
			get { return _btnDelete; }
			set { _btnDelete = value; }
		}

		[Outlet]
		private UIButton btnNext
		{
			get { return _btnNext; }
			set { _btnNext = value; }
		}

		[Outlet]
		private UIButton btnPrev
		{
			get { return _btnPrev; }
			set { _btnPrev = value; }
		}

		[Outlet]
		private UIImageView imgContent
		{
			get { return _imgContent; }
			set { _imgContent = value; }
		}

	    #endregion

		#region Manual Code

		private void ReleaseDesignerOutlets ()
		{
			
		}
	    #endregion
	}
}
