/*
 * Shows a plain checklist item as an index, a wrapped label and a checkbox that toggles the item,
 * hosted in a table cell. SimpleCheckItemCell builds one SimpleCheckItemController per cell on
 * first use. For each item it then calls SetData and UpdateView and requests a relayout. A
 * checkbox tap flips IsChecked on the shared CheckItem and redraws, so the state lives in the
 * model rather than the view. The row height comes from the controller measuring the label text at
 * its current width.
 */
using System;
using UIKit;
using System.Drawing;
using Foundation;
using Dalvaria.WasteOnBoard.Model.Checklist;
using System.CodeDom.Compiler;

namespace Dalvaria.WasteOnBoard.UILib.CustomChecklist
{
	[Register("SimpleCheckItemController")]
	public class SimpleCheckItemController : UIViewController, MyCardView.ICardItem
	{
		private CheckItem m_checkItem;
		private int m_index;

		/// <summary>
		/// The null bundle makes the nib named SimpleCheckItemController load from the main bundle.
		/// </summary>
		public SimpleCheckItemController ()
			: base ("SimpleCheckItemController", null)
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

			// Set before any measuring, since ContentHeightForTableViewCell reads this font.
			labLabel.Font = UIFont.SystemFontOfSize(13, UIFontWeight.Regular);
			// Removed again in ViewDidUnload.
			btnCheckbox.TouchUpInside += HandleTouchUpInsideCheckbox;
		}
		
		/// <summary>
		/// Expects SetData to have supplied an item before the checkbox can be tapped.
		/// </summary>
		void HandleTouchUpInsideCheckbox (object sender, EventArgs e)
		{
			// Mutates the shared CheckItem directly; the view only reflects the new state.
			m_checkItem.IsChecked = !m_checkItem.IsChecked;
			UpdateView();
		}

		public override void ViewDidUnload ()
		{
			base.ViewDidUnload ();
			btnCheckbox.TouchUpInside -= HandleTouchUpInsideCheckbox;
		}

		#endregion


		public nfloat ContentHeightForTableViewCell
		{
			get{
				//Calculate label's text height.
				UIFont font = labLabel.Font;
				// The unbounded height lets the label's wrapped text be measured at its current
				// width; 10pt of padding is then added.
				var size = new CoreGraphics.CGSize(labLabel.Frame.Width, float.MaxValue);
				// UsesLineFragmentOrigin measures the text as multi-line, and UsesFontLeading
				// includes the font's line spacing.
				var options = NSStringDrawingOptions.UsesFontLeading | NSStringDrawingOptions.UsesLineFragmentOrigin;
				string text = labLabel.Text;
				CoreGraphics.CGSize textSize = new NSString(text).GetBoundingRect(size, options, new UIStringAttributes {Font=font}, null).Size;
				// For example, a two-line label measuring 32pt yields a 42pt row.
				return textSize.Height +  10f;
			}
		}

		/// <summary>
		/// Only stores values. UpdateView must be called afterwards to refresh the outlets.
		/// </summary>
		public void SetData(int index, CheckItem checkItem, bool enabled)
		{
			Enabled = enabled;
			m_index = index;
			m_checkItem = checkItem;
		}
		
		private bool m_enabled = false;

		public CheckItem CheckItem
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
		/// With no item, both labels and the checkbox image are cleared, so a reused cell shows
		/// nothing from its previous item.
		/// </summary>
		public void UpdateView()
		{
			if (m_checkItem != null) {
				labLabel.Text = m_checkItem.Label;
				labIndex.Text = m_index.ToString();
				if(m_checkItem.IsChecked) {
					btnCheckbox.SetBackgroundImage(UIImage.FromBundle("Images/Checklist/btn_checked.png"), UIControlState.Normal);
				}
				else {
					btnCheckbox.SetBackgroundImage(UIImage.FromBundle("Images/Checklist/btn_unchecked.png"), UIControlState.Normal);
				}
			} else {
				labLabel.Text = null;
				labIndex.Text = null;
				btnCheckbox.SetBackgroundImage(null, UIControlState.Normal);
			}
		}

		#region ICardItem Members

		/// <summary>
		/// The card view is the controller's own view, loaded from the nib on first access.
		/// </summary>
		public UIView CardView
		{
			get { return View; }
		}

		public event EventHandler CardItemUpdated;

		/// <summary>
		/// Copies the event to a local before testing it, so the delegate that is invoked is the
		/// one that was checked for null.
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
		private UIButton btnCheckbox { get; set; }

		/// <summary>
		/// Disposes each bound outlet and sets it to null; outlets that are already null are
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

			if (btnCheckbox != null) {
				btnCheckbox.Dispose();
				btnCheckbox = null;
			}
		}

		#endregion
	}

	public class SimpleCheckItemCell : UITableViewCell
	{
		private SimpleCheckItemController m_dataView;
		/// <summary>
		/// Reuse identifier used when no other is given.
		/// </summary>
		public static readonly NSString ReusableId = new NSString("SimpleCheckItemCell");

		public SimpleCheckItemCell() : base(UITableViewCellStyle.Default, ReusableId)
		{}

		public SimpleCheckItemCell(NSString identKey)
			: base(UITableViewCellStyle.Default, identKey)
		{
		}
		
		public override void LayoutSubviews()
		{
			base.LayoutSubviews();
			if(m_dataView!=null)
			{
				// Each layout pass resizes the hosted view to match the content view.
				m_dataView.View.Frame = ContentView.Bounds;
			}
		}

		/// <summary>
		/// Returns 0 before the first UpdateCell; afterwards the controller's measured label height
		/// plus padding.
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
		/// The controller is created once per cell; later calls only swap in new data and refresh.
		/// </summary>
		public void UpdateCell(int index, CheckItem checkItem, bool enabled)
		{
			if (m_dataView == null)
			{
				m_dataView = new SimpleCheckItemController();
				m_dataView.View.AutosizesSubviews = true;
				ContentView.AddSubview(m_dataView.View);
				// Keeps the hosted view above any other subviews of the content view.
				ContentView.BringSubviewToFront(m_dataView.View);
			}
			
			// The outlets are filled before SetNeedsLayout, so the next layout pass sizes a view
			// that already shows the new item.
			m_dataView.SetData(index, checkItem, enabled);
			m_dataView.UpdateView();
			SetNeedsLayout();
		}
	}
}
