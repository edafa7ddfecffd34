/*
 * Shows one numeric checklist item as an index, a wrapped label, the item's value text and a
 * checkbox image, hosted in a table cell. NumericCheckItemCell creates one
 * NumericCheckItemController per cell on first use and passes data through SetData, which stores
 * it and redraws the outlets straight away. The controller wires up no touch handlers, so it only
 * reflects IsChecked and Value. The cell asks it for a row height measured from the label text.
 */
using System;
using UIKit;
using System.Drawing;
using Foundation;
using Dalvaria.WasteOnBoard.Model.Checklist;
using System.CodeDom.Compiler;

namespace Dalvaria.WasteOnBoard.UILib.CustomChecklist
{
	[Register("NumericCheckItemController")]
	public class NumericCheckItemController : UIViewController
	{
		private NumericCheckItem m_checkItem;
		private int m_index;
		
		/// <summary>
		/// The null bundle makes the nib named NumericCheckItemController load from the main
		/// bundle.
		/// </summary>
		public NumericCheckItemController ()
			: base ("NumericCheckItemController", null)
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
			
			// Set here because ContentHeightForTableViewCell measures with labLabel.Font.
			labLabel.Font = UIFont.SystemFontOfSize(13, UIFontWeight.Regular);
		}

		public override void ViewDidUnload ()
		{
			base.ViewDidUnload ();
		}

		#endregion


		/// <summary>
		/// Row height is the wrapped label height plus 40pt; for example, a 30pt text gives 70pt.
		/// </summary>
		public nfloat ContentHeightForTableViewCell
		{
			get{
				//Calculate label's text height.
				UIFont font = labLabel.Font;
				// Measured at the label's width, with no height limit.
				var framSize = new CoreGraphics.CGSize(labLabel.Frame.Width, nfloat.MaxValue);
				var options = NSStringDrawingOptions.UsesFontLeading | NSStringDrawingOptions.UsesLineFragmentOrigin;
				string text = labLabel.Text;
				CoreGraphics.CGSize textSize = new NSString(text).GetBoundingRect(framSize, options, new UIStringAttributes {Font=font}, null).Size;
				// Read it after SetData, so the label holds the current item's text.
				return textSize.Height +  40f;
			}
		}

		/// <summary>
		/// Refreshes the outlets itself, so the view must already be loaded; the cell reads View
		/// before the first call.
		/// </summary>
		public void SetData(int index, NumericCheckItem checkItem, bool enabled)
		{
			Enabled = enabled;
			m_index = index;
			m_checkItem = checkItem;
			UpdateView();
		}
		
		private bool m_enabled = false;
		
		public NumericCheckItem CheckItem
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
		/// Private because SetData calls it; with no item, all three labels are cleared and the
		/// checkbox image is removed.
		/// </summary>
		private void UpdateView()
		{
			if (m_checkItem != null) {
				labLabel.Text = m_checkItem.Label;
				labIndex.Text = m_index.ToString();
								// Value is shown as it is, so a null Value leaves the answer label
								// empty.
								labAnswer.Text = m_checkItem.Value;

				if(m_checkItem.IsChecked) {
					btnCheckbox.SetBackgroundImage(UIImage.FromBundle("Images/Checklist/btn_checked.png"), UIControlState.Normal);
				}
				else {
					btnCheckbox.SetBackgroundImage(UIImage.FromBundle("Images/Checklist/btn_unchecked.png"), UIControlState.Normal);
				}
			} else {
				labLabel.Text = null;
				labIndex.Text = null;
				labAnswer.Text = null;
				btnCheckbox.SetBackgroundImage(null, UIControlState.Normal);
			}
		}

		#region Outlets

		[Outlet]
		private UILabel labIndex { get; set; }

		[Outlet]
		private UILabel labLabel { get; set; }

		[Outlet]
		private UILabel labAnswer { get; set; }

		[Outlet]
		private UIButton btnCheckbox { get; set; }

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

			if (btnCheckbox != null) {
				btnCheckbox.Dispose();
				btnCheckbox = null;
			}
		}

		#endregion
	}
	
	public class NumericCheckItemCell : UITableViewCell
	{
		private NumericCheckItemController m_dataView;
		/// <summary>
		/// Reuse identifier used by the parameterless constructor.
		/// </summary>
		public static readonly NSString ReusableId = new NSString("NumericCheckItemCell");
		
		public NumericCheckItemCell() : base(UITableViewCellStyle.Default, ReusableId)
		{}
		
		public NumericCheckItemCell(NSString identKey)
			: base(UITableViewCellStyle.Default, identKey)
		{
		}
		
		public override void LayoutSubviews()
		{
			base.LayoutSubviews();
			if(m_dataView!=null)
			{
				// Keeps the hosted view filling the content view on every layout pass.
				m_dataView.View.Frame = ContentView.Bounds;
			}
		}
		
		/// <summary>
		/// Zero before the first UpdateCell; afterwards the controller's measured text height plus
		/// padding.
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
		/// The controller and its view are created once per cell and reused for every later item.
		/// </summary>
		public void UpdateCell(int index, NumericCheckItem checkItem, bool enabled)
		{
			if (m_dataView == null)
			{
				m_dataView = new NumericCheckItemController();
				// Reading View here loads the nib, so the outlets exist before SetData redraws
				// them.
				m_dataView.View.AutosizesSubviews = true;
				ContentView.AddSubview(m_dataView.View);
				ContentView.BringSubviewToFront(m_dataView.View);
			}

			// Stores the data on the hosted controller, then asks the cell to relayout.
			m_dataView.SetData(index, checkItem, enabled);
			SetNeedsLayout();
		}
	}

}
