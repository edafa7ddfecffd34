/*
 * Displays and edits bin content items. A nib-loaded controller fills three labels from a
 * ContentItem, a table cell hosts that controller's view, and a navigation controller presents a
 * MonoTouch.Dialog form bound to a small view model. The display controller does not keep the
 * item: each Data set renders it straight into the labels, substituting "-" for empty text. The
 * cell builds a new controller on every UpdateCell and sizes its view to the content area in
 * LayoutSubviews. The editor copies an item, or defaults from SetData, into DataViewModel, and
 * UpdateView wraps that model in a new DialogViewController that replaces the navigation stack.
 */
using System;
using Foundation;
using UIKit;
using CoreGraphics;
using Dalvaria.WasteOnBoard.Model.BinContent;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using System.Drawing;
using MonoTouch.Dialog;
using System.Linq;
using System.Collections.Generic;

namespace WasteOnBoard.JobDetail.BinContent
{
	#region View Controllers

	[Preserve]
	[Foundation.Register ("ContentItemViewController")]
	public class ContentItemViewController : UIViewController
	{
		public ContentItemViewController () : base ("Dalvaria.WasteOnBoard.sellaLin.ContentItemViewController", null)
		{			
		}
			

		public ContentItem Data
		{
			set
			{
				// The item is not stored; the labels hold the only copy of what was shown, so the
				// view must already be loaded when this is set.
				this.UpdateView (value);

			}
		}

		void UpdateView(ContentItem data)
		{
			labMaterial.Text = data.MaterialId ?? string.Empty;
            labMaterial.Font = ThemeProvider.Current.Font;
			// Checked after assignment, so a null MaterialId and an empty one both end up as "-".
			if (labMaterial.Text.Length == 0) {
				labMaterial.Text = "-";
			}

			// Quantity wins when present; otherwise QuantityText and QuantityUnit are joined and
			// trimmed, so "50" and "kg" show "50 kg", a missing unit gives "50", and both empty
			// give "" which becomes "-" below.
			if (!String.IsNullOrEmpty (data.Quantity)) {
				labQuantity.Text = data.Quantity;
			} else {
				labQuantity.Text = String.Format ("{0} {1}", data.QuantityText, data.QuantityUnit).Trim();
			}
			labQuantity.Font = ThemeProvider.Current.Font;
			if (labQuantity.Text.Length == 0) {
				labQuantity.Text = "-";
			}

			labNote.Text = data.Description ?? string.Empty;
			labNote.Font = ThemeProvider.Current.Font;
			if (labNote.Text.Length == 0) {
				labNote.Text = "-";
			}
		}

		public nfloat ContentHeightForTableViewCell
		{
			get{ return this.View.Frame.Height; }
		}

		//Memory in iPad start to shrink
		// Also known as Memory Warning -
		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();

			// Release any cached data, images, etc that aren't in use.
		}

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
		}
					

		public override void ViewDidUnload()
		{
			base.ViewDidUnload ();
			ReleaseDesignerOutlets ();
		}

		[Outlet]
		UILabel labMaterial { get; set; }

		[Outlet]
		UILabel labQuantity { get; set; }

		[Outlet]
		UILabel labNote { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (labMaterial != null) {
				labMaterial.Dispose ();
				labMaterial = null;
			}

			if (labQuantity != null) {
				labQuantity.Dispose ();
				labQuantity = null;
			}

			if (labNote != null) {
				labNote.Dispose ();
				labNote = null;
			}
		}
	}
	#endregion

	#region TableViewCell

	public class ContentItemTableViewCell : UITableViewCell
	{

		/// <summary>
		/// Controller currently shown; CellHeight throws while this is null, before the first
		/// UpdateCell.
		/// </summary>
		ContentItemViewController m_dataView;

		public ContentItemTableViewCell() : base(UITableViewCellStyle.Default, ReusableId)
		{
		}

		public ContentItemTableViewCell(NSString identKey) : base(UITableViewCellStyle.Default, identKey)
		{
		}


		//Position the controller constructed from the storyboard
		public override void LayoutSubviews()
		{
			base.LayoutSubviews ();
			if (m_dataView != null) {
				// Stretches the hosted view over the content view on each layout pass.
				m_dataView.View.Frame = new CGRect (ContentView.Bounds.X, ContentView.Bounds.Y, 
					ContentView.Bounds.Width, ContentView.Bounds.Height);
			}

		}
			

		public nfloat CellHeight
		{
			get
			{
				return m_dataView.ContentHeightForTableViewCell;
			}
		}

		public void UpdateCell(ContentItem data)
		{
			// Reading ctrl.View loads the nib before Data fills the labels; the new view is
			// inserted behind the others and the old one is removed afterwards.
			var ctrl = new ContentItemViewController ();
			ContentView.InsertSubview (ctrl.View, 0);
			if (m_dataView != null) {
				m_dataView.View.RemoveFromSuperview ();
			}

			this.BackgroundColor = UIColor.Clear;
			ctrl.Data = data;
			m_dataView = ctrl;

		}

		public static readonly NSString ReusableId = new NSString("ContentItemTableViewCell");
	}
	#endregion



	[Preserve]
	[Foundation.Register ("ContentItemEditorViewController")]
	public partial class ContentItemEditorViewController : UINavigationController
	{
		
		UIBarButtonItem m_btnSave;
		UIBarButtonItem m_btnCancel;

		public ContentItemEditorViewController () : base()
		{	

		}

		public ContentItem Data
		{
			set
			{
				// Builds a fresh model from the item; Enum.Parse throws if MaterialId is null or
				// is not one of the FakeMaterialTypes names. A valid quantity is shown as number
				// and unit, e.g. "50" with "kg" gives "50 kg"; otherwise the raw QuantityText is
				// kept.
				m_dataViewModel = new DataViewModel
				{
					MaterialId=(FakeMaterialTypes)Enum.Parse (typeof (FakeMaterialTypes), value.MaterialId),
					Quantity=value.IsValidQuantity ? (value.Quantity + " " + value.QuantityUnit).Trim () : value.QuantityText,
					Description=value.Description
				};
				this.UpdateView ();

			}
		}

		/// <summary>
		/// MonoTouch.Dialog reads these fields through reflection: Caption sets each label, Entry
		/// makes a text field with the given placeholder and keyboard, and the enum field is
		/// offered as a choice among its members.
		/// </summary>
		class DataViewModel {
			[Caption ("Material Type")]
			public FakeMaterialTypes MaterialId;
			[Caption ("Amount"), Entry("e.g. \"50 kg\"", KeyboardType=UIKeyboardType.NumbersAndPunctuation)]
			public string Quantity;
			[Caption ("Description"), Entry()]
			public string Description;
		}

		enum FakeMaterialTypes
		{
			Wood,
			CardBoard,
			Plastic,
			Metal,
			Glass,
			Concrete,
			Rubble,
			Soil

		}
	
		/// <summary>
		/// Model bound by UpdateView; replaced as a whole by Data and SetData rather than edited in
		/// place.
		/// </summary>
		DataViewModel m_dataViewModel;

		public void SetData(Session session, Job job)
		{
            base.View.BackgroundColor = UIColor.White;
			// Resets the form to Wood with empty text; nothing here rebuilds the dialog, so the
			// new model is shown the next time UpdateView runs, such as in ViewDidLoad.
			m_dataViewModel = new DataViewModel{
				MaterialId=FakeMaterialTypes.Wood,
				Quantity=string.Empty,
				Description=string.Empty
			};

		}

		void UpdateView()
		{
			
			// A new DialogViewController is built around the current model on every call.
			var elements = new List<Element>{
				new RootElement ("Detail", new Section (""){new MainBinContentEditor(m_dataViewModel)})
			};
			var dv = new DialogViewController (new RootElement (""){elements})
			{ 
				Autoresize = true
			};

			// With an empty stack the dialog is pushed and popped again without animation, leaving
			// the stack as it was.
			if (this.ViewControllers == null || this.ViewControllers.Length == 0) {
				this.PushViewController (dv, false);
				this.PopViewControllerAnimated (false);

			} else {
				// Otherwise the dialog takes the first controller's frame and the top view, then
				// becomes the only controller in the stack; the Save button is reattached because
				// the new navigation item starts without one.
				dv.TableView.Frame = ViewControllers [0].View.Frame;
				this.TopViewController.View = dv.View;

				this.ViewControllers = new UIViewController[]{ dv };
				dv.NavigationItem.RightBarButtonItem = m_btnSave;

				// Removes only the first UIImageView found among the table's subviews.
				foreach (var view in dv.TableView.Subviews) {
					if (view is UIImageView) {
						view.RemoveFromSuperview ();
						break;
					}
				}

				dv.ReloadData ();
				dv.View.SetNeedsDisplay();
			

			}
		}
			

		//Memory in iPad start to shrink
		// Also known as Memory Warning -
		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();

			// Release any cached data, images, etc that aren't in use.
		}
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
            this.ResumeUpdate();

            SetupForEditMode();

			m_btnCancel = new UIBarButtonItem ("Cancel", UIBarButtonItemStyle.Plain, (evt, o) => {
				OnCanceled();
			});
			// Both buttons must exist before UpdateView runs below, since it puts m_btnSave on the
			// new dialog's navigation item.
			m_btnSave = new UIBarButtonItem ("Save", UIBarButtonItemStyle.Done, (evt, o) => {
				OnSaved();
			});
			this.TopViewController.NavigationItem.RightBarButtonItem = m_btnSave;

            SetTextAttribute();


            //Force the rebinding of the model object to the dialog view controller
            UpdateView();
		}

		public event EventHandler Saved;
		public event EventHandler Canceled;

		public override void ViewDidUnload()
		{
			base.ViewDidUnload ();
			ReleaseDesignerOutlets ();
		}

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
