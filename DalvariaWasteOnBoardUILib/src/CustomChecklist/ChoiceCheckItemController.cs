/*
 * Shows one choice-type checklist item as an index, a wrapped label, a checkbox and an answer
 * button, hosted inside a table cell. ChoiceCheckItemCell creates one ChoiceCheckItemController
 * per cell on first use, passes it data through SetData, then calls UpdateView and asks the
 * controller for the measured row height. Tapping the checkbox flips IsChecked on the shared
 * ChoiceCheckItem. Tapping the answer button opens a CodeSelectController, in a popover on tablets
 * and modally otherwise; saving writes the answer into the item and checks it. The item is changed
 * in place, so its owner sees the new state.
 */
using System;
using System.Linq;
using UIKit;
using System.Drawing;
using Foundation;
using Dalvaria.WasteOnBoard.Model.Checklist;
using System.CodeDom.Compiler;

namespace Dalvaria.WasteOnBoard.UILib.CustomChecklist
{
	/// <summary>
	/// Registered under this name so the native runtime can bind the class to its nib and outlets.
	/// </summary>
	[Register("ChoiceCheckItemController")]
	public class ChoiceCheckItemController : UIViewController, MyCardView.ICardItem
	{
		/// <summary>
		/// Null until SetData runs; the checkbox and answer handlers edit this object in place.
		/// </summary>
		private ChoiceCheckItem m_checkItem;
		private int m_index;
		/// <summary>
		/// Set only while the selector is showing in a popover, so DismissPopOverOrModalView can
		/// tell a popover from a modal presentation.
		/// </summary>
		private UIPopoverController m_popOver = null;

		/// <summary>
		/// The null bundle makes the nib named ChoiceCheckItemController load from the main bundle.
		/// </summary>
		public ChoiceCheckItemController ()
			: base ("ChoiceCheckItemController", null)
		{
		}

		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();
		}

		#region View lifecycle

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			
			// Set before any measuring, because ContentHeightForTableViewCell reads labLabel.Font.
			labLabel.Font = UIFont.SystemFontOfSize(13, UIFontWeight.Regular);
			// Both handlers are removed again in ViewDidUnload.
			btnCheckbox.TouchUpInside += HandleTouchUpInsideCheckbox;
			btnAnswer.TouchUpInside += HandleTouchUpInsideAnswer;
		}
		
		void HandleTouchUpInsideCheckbox (object sender, EventArgs e)
		{
			// Expects SetData to have supplied an item; the toggle goes to the model first and the
			// view is then redrawn from it.
			m_checkItem.IsChecked = !m_checkItem.IsChecked;
			UpdateView();
		}		
		
		public override void ViewDidUnload ()
		{
			base.ViewDidUnload ();
			btnCheckbox.TouchUpInside -= HandleTouchUpInsideCheckbox;
			btnAnswer.TouchUpInside -= HandleTouchUpInsideAnswer;
		}

		#endregion


		/// <summary>
		/// Call after UpdateView so the label's text and width are current.
		/// </summary>
		public nfloat ContentHeightForTableViewCell
		{
			get{
				//Calculate label's text height.
				UIFont font = labLabel.Font;
				// The width is fixed to the label and the height is unbounded, so the result is
				// the full height of the wrapped text.
				var framSize = new CoreGraphics.CGSize(labLabel.Frame.Width, float.MaxValue);
				// UsesLineFragmentOrigin measures the text as multi-line, and UsesFontLeading adds
				// the font's line spacing.
				var options = NSStringDrawingOptions.UsesFontLeading | NSStringDrawingOptions.UsesLineFragmentOrigin;
				string text = labLabel.Text;
				// For example, text measuring 48pt high gives a row of 88pt.
				CoreGraphics.CGSize textSize = new NSString(text).GetBoundingRect(framSize, options, new UIStringAttributes{Font=font}, null).Size;
				// The extra 40pt leaves room for the answer button row below the label.
				return textSize.Height +  40f;
			}
		}

		/// <summary>
		/// Only stores the values; the cell calls UpdateView right after to fill the outlets.
		/// </summary>
		public void SetData(int index, ChoiceCheckItem checkItem, bool enabled)
		{
			Enabled = enabled;
			m_index = index;
			m_checkItem = checkItem;
		}
		
		private bool m_enabled = false;

		public ChoiceCheckItem CheckItem
		{
			get{
				return m_checkItem;
			}
		}

		public int Index
		{
			get{
				return m_index;
			}
		}

		private bool Enabled
		{
			set{
				m_enabled = value;
			}
		}

		/// <summary>
		/// With no item, the labels are cleared, the answer goes back to "Select" and the checkbox
		/// image is removed.
		/// </summary>
		public void UpdateView()
		{
			if (m_checkItem != null) {
				labLabel.Text = m_checkItem.Label;
				labIndex.Text = m_index.ToString();
				// An unanswered item shows the "Select" prompt, so the button always has visible
				// text.
				labAnswer.Text = (m_checkItem.CustomText != null ? m_checkItem.CustomText : "Select");
				// Must run after labAnswer.Text is set, because the button width is derived from
				// that text.
				UpdateViewFrameSize ();

				if(m_checkItem.IsChecked) {
					btnCheckbox.SetBackgroundImage(UIImage.FromBundle("Images/Checklist/btn_checked.png"), UIControlState.Normal);
				}
				else {
					btnCheckbox.SetBackgroundImage(UIImage.FromBundle("Images/Checklist/btn_unchecked.png"), UIControlState.Normal);
				}
			} else {
				labLabel.Text = null;
				labIndex.Text = null;
				labAnswer.Text = "Select";
				btnCheckbox.SetBackgroundImage(null, UIControlState.Normal);
			}
		}

		/// <summary>
		/// Sizes the answer button to its text and pins it to the right edge of this view.
		/// </summary>
		private void UpdateViewFrameSize()
		{
			var attrs = new UIStringAttributes {
				Font = labAnswer.Font
			};
			// Single-line width of the text in the label's font; no wrapping is assumed.
			CoreGraphics.CGSize textSize = new NSString(labAnswer.Text).GetSizeUsingAttributes(attrs);
			CoreGraphics.CGRect frame = btnAnswer.Frame;
			// The answer button is at least 90pt wide plus 20 padding and sits 14pt from the right
			// edge. For example, a 50pt text gives a width of 110 at x = view width - 124.
			frame.Width = (textSize.Width < 90f ? 90f : textSize.Width) + 20;
			frame.X = View.Frame.Width -  frame.Width - 14;
			btnAnswer.Frame = frame;
		}

		/// <summary>
		/// A new selector is built on every tap, so handlers from earlier taps never reach it.
		/// </summary>
		void HandleTouchUpInsideAnswer (object sender, EventArgs e)
		{
			var codeSelector = new CodeSelectController(true);
			codeSelector.Cancelled +=(a, c)=>{
				DismissPopOverOrModalView();
			};
			
			// Choosing an answer also ticks the item.
			codeSelector.Saved +=(a, c)=>{
				// Both the model and the label get the answer; UpdateView then redraws the
				// checkbox as checked.
				m_checkItem.CustomText = codeSelector.Answer;
				labAnswer.Text = codeSelector.Answer;
				m_checkItem.IsChecked = true;
				DismissPopOverOrModalView();
				UpdateView();
			};

			// Tablets get a 320 by 560 popover anchored on the answer button; other devices get a
			// modal presentation.
			if(SettingsDlg.IsRunningOnTablet) {
				m_popOver = new UIPopoverController(codeSelector);
				m_popOver.PopoverContentSize = new CoreGraphics.CGSize(320, 560);
				
				// The button frame is converted from its superview's coordinates into this view's
				// coordinates, matching the View passed to PresentFromRect.
				var alignRect = btnAnswer.Superview.ConvertRectToView(btnAnswer.Frame,View);
				// The zero height makes the popover anchor on the button's top edge.
				alignRect.Height = 0;
				m_popOver.PresentFromRect(alignRect, View, UIPopoverArrowDirection.Any, true);
			} else {
				PresentViewController(codeSelector, true, null);
			}

		}

		/// <summary>
		/// A stored popover is dismissed and forgotten; otherwise any presented modal is dismissed;
		/// with neither, nothing happens.
		/// </summary>
		private void DismissPopOverOrModalView()
		{
			if(m_popOver!=null){
				m_popOver.Dismiss(true);
				m_popOver = null;
			}else{
				if(PresentedViewController!=null)
				{
					DismissViewController(true, null);
				}
			}	
		}

		#region ICardItem Members

		/// <summary>
		/// Reading View loads the nib on first access.
		/// </summary>
		public UIView CardView
		{
			get { return View; }
		}

		public event EventHandler CardItemUpdated;

		/// <summary>
		/// The event is copied to a local first, so the delegate that is invoked is the one that
		/// was tested for null.
		/// </summary>
		private void OnCardItemUpdated()
		{
			EventHandler handler = CardItemUpdated;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Outlets

		[Outlet]
		private UILabel labIndex { get; set; }

		[Outlet]
		private UILabel labLabel { get; set; }

		[Outlet]
		private UILabel labAnswer { get; set; }

		[Outlet]
		private UIButton btnAnswer { get; set; }

		[Outlet]
		private UIButton btnCheckbox { get; set; }

		/// <summary>
		/// Disposes each bound outlet and clears its property; outlets that are already null are
		/// skipped.
		/// </summary>
		private void ReleaseDesignerOutlets()
		{
			if (labIndex != null) {
				labIndex.Dispose();
				labIndex = null;
			}

			if (labLabel != null) {
				labLabel.Dispose();
				labLabel = null;
			}

			if (labAnswer != null) {
				labAnswer.Dispose();
				labAnswer = null;
			}

			if (btnAnswer != null) {
				btnAnswer.Dispose();
				btnAnswer = null;
			}

			if (btnCheckbox != null) {
				btnCheckbox.Dispose();
				btnCheckbox = null;
			}
		}

		#endregion
	}

	/// <summary>
	/// Table cell that hosts one ChoiceCheckItemController view inside its ContentView.
	/// </summary>
	public class ChoiceCheckItemCell : UITableViewCell
	{
		private ChoiceCheckItemController m_dataView;
		/// <summary>
		/// Reuse identifier used by the parameterless constructor.
		/// </summary>
		public static readonly NSString ReusableId = new NSString("ChoiceCheckItemCell");
		
		public ChoiceCheckItemCell() : base(UITableViewCellStyle.Default, ReusableId)
		{}
		
		public ChoiceCheckItemCell(NSString identKey)
			: base(UITableViewCellStyle.Default, identKey)
		{
		}
		
		public override void LayoutSubviews()
		{
			base.LayoutSubviews();
			if(m_dataView!=null)
			{
				// The hosted view fills the content view on every layout pass, so its width
				// follows the cell.
				m_dataView.View.Frame = ContentView.Bounds;
			}
		}

		/// <summary>
		/// Zero until UpdateCell has created the controller; after that, the controller's measured
		/// height for the current text.
		/// </summary>
		public nfloat CellHeight
		{
			get
			{
				if(m_dataView==null)
					return 0f;

				return m_dataView.ContentHeightForTableViewCell;
			}
		}

		/// <summary>
		/// SetData, UpdateView and SetNeedsLayout run in this order, so the outlets are filled
		/// before the hosted view is resized to the cell.
		/// </summary>
		public void UpdateCell(int index, ChoiceCheckItem checkItem, bool enabled)
		{
			if (m_dataView == null)
			{
				m_dataView = new ChoiceCheckItemController();
				m_dataView.View.AutosizesSubviews = true;
				ContentView.AddSubview(m_dataView.View);
				// Keeps the hosted view above any other subviews of the content view.
				ContentView.BringSubviewToFront(m_dataView.View);
			}
			
			m_dataView.SetData(index, checkItem, enabled);
			m_dataView.UpdateView();
			SetNeedsLayout();
		}
	}
}
