/*
 * Shows one multiple-choice checklist item in a table cell: a number label, the item's label and
 * one checkbox button per predefined choice. SetData clears the old buttons and calls UpdateView,
 * which creates new buttons stacked under the label and then calls UpdateCheckboxStatus to paint
 * each one as ticked or not. A tap on an enabled cell rewrites the item's
 * SelectedPredefinedChoice, a comma-separated list of choice indexes, and repaints the buttons.
 * LayoutSubviews centres the label block vertically in the cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UIKit;
using System.Drawing;
using CoreGraphics;
using Foundation;
using Dalvaria.WasteOnBoard.Model.Checklist;

namespace Dalvaria.WasteOnBoard.UILib.CustomChecklist
{
	[Register ("ChoiceCheckItemCell2")]
	public partial class ChoiceCheckItemCell2 : UITableViewCell
	{
		/// <summary>
		/// Reuse identifier and registered name for this cell.
		/// </summary>
		public static readonly NSString Key = new NSString ("ChoiceCheckItemCell2");
		public static readonly UINib Nib;

		private ChoiceCheckItem m_checkItem;
		private int m_index;

		/// <summary>
		/// Buttons in choice order; each button's Tag is its index in PredefinedChoices.
		/// </summary>
		private List<UIButton> m_checkboxes;

		public ChoiceCheckItemCell2 (IntPtr handle) : base (handle)
		{
		}

		/// <summary>
		/// The label text's height at the label's width, plus twice the label's Y, plus its top
		/// margin. For example, text height 40, Y 8 and margin 8 give 64.
		/// </summary>
		public nfloat ContentHeightForTableViewCell
		{
			get
			{
				return labLabel.Text.GetHeight(labLabel.Font, labLabel.Frame.Width) 
					+ labLabel.Frame.Y*2
					+ labLabel.LayoutMargins.Top;
			}
		}

		/// <summary>
		/// Runs only when an item is set. The label moves to (cell height - content height) / 2, so
		/// 100 and 64 give Y 18, and the number label sits one top margin below that.
		/// </summary>
		public override void LayoutSubviews ()
		{
			if (m_checkItem != null)
			{
				var contentSize = ContentHeightForTableViewCell;

				var labLabelNewFrame = labLabel.Frame;
				var offset = (Frame.Height - contentSize) / 2;
				if (labLabelNewFrame.Y != offset)
				{
					labLabelNewFrame.Y = offset;
					labLabel.Frame = labLabelNewFrame;
				}

				var labIndexNewFrame = labIndex.Frame;
				labIndexNewFrame.Y = offset + labLabel.LayoutMargins.Top;
				labIndex.Frame = labIndexNewFrame;
			}

			base.LayoutSubviews ();
		}

		/// <summary>
		/// Old buttons are taken off the cell and the list is cleared, so a reused cell never keeps
		/// buttons from an earlier item. Enabled is set first because new buttons copy it.
		/// </summary>
		public void SetData(int index, ChoiceCheckItem checkItem, bool enabled)
		{
			m_index = index;
			m_checkItem = checkItem;
			Enabled = enabled;
			if (m_checkboxes != null)
			{
				foreach (var btn in m_checkboxes)
				{
					btn.RemoveFromSuperview();
				}
				m_checkboxes.Clear();
			}
			UpdateView();
		}

		public ChoiceCheckItem CheckItem
		{
			get { return m_checkItem; }
		}

		public int Index
		{
			get { return m_index; }
		}

		public bool Enabled { get; private set; }

		private void UpdateView() 
		{
			// Index 0 shows no number; index 3 shows "3.".
			labIndex.Text = m_index == 0 ? "" : m_index.ToString() + ".";
		
			labLabel.Text = m_checkItem != null ? m_checkItem.Label : "";

			// Buttons start at the label's Y, and each later one moves down by the previous
			// choice's text height plus two top margins. For example, heights 20 and 34 with
			// margin 8 put the buttons at Y and Y+36.
			var yOffset = labLabel.Frame.Y;
		
			if (m_checkItem != null)
			{		
				if (m_checkboxes == null) {
					m_checkboxes = new List<UIButton>();
				}

				for (int ind = 0; ind < m_checkItem.PredefinedChoices.Count; ind++)
				{					
					var height = m_checkItem.PredefinedChoices[ind].Description.GetHeight(labLabel.Font, labLabel.Frame.Width);

					UIButton btn = null;
					// A button already at this index is kept as it is, with its old title and
					// frame.
					if (m_checkboxes.Count > ind) {
						btn = m_checkboxes [ind];
					}
					else {
						btn = new UIButton ();
						btn.SetTitle (m_checkItem.PredefinedChoices [ind].Description, UIControlState.Normal);

						btn.Tag = ind;
						btn.SetTitleColor (UIColor.DarkGray, UIControlState.Normal);
						btn.SetImage (UIImage.FromFile ("checkbox_grey.png"), UIControlState.Normal);
						btn.TouchUpInside += HandleTouchUpInsideCheckBox;
						// Every new button's frame height is the full content height, whatever its
						// own text needs.
						btn.Frame = new CGRect (labLabel.Frame.X * 2, 
					                           yOffset,
					                           labLabel.Frame.Width, 
					                           ContentHeightForTableViewCell);
						btn.TitleLabel.Lines = 0;
						btn.TitleLabel.LineBreakMode = UILineBreakMode.WordWrap;
						btn.TitleLabel.Font = UIFont.SystemFontOfSize (14);
						btn.ContentHorizontalAlignment = UIControlContentHorizontalAlignment.Left;
						btn.ContentVerticalAlignment = UIControlContentVerticalAlignment.Top;
						// Copies the cell's Enabled at creation time; only SetData can change
						// Enabled later.
						btn.Enabled = Enabled;
						Helpers.SetCellIndention (this, 2);
						AddSubview (btn);
						m_checkboxes.Add (btn);
					}

					yOffset = yOffset + height + labLabel.LayoutMargins.Top * 2;
				}

				// Wrapping is applied to every button, reused ones included.
				foreach (var btn in m_checkboxes) {
					btn.TitleLabel.Lines = 0;
					btn.TitleLabel.LineBreakMode = UILineBreakMode.WordWrap;
				}

				// With an item, the number label gets a dark grey background; without one it
				// matches the label's background.
				labIndex.BackgroundColor = UIColor.DarkGray;
			}
			else
			{
				labIndex.BackgroundColor = labLabel.BackgroundColor;
			}

			UpdateCheckboxStatus ();
		}

		/// <summary>
		/// Taps are ignored while the cell is disabled. With MultipleSel the tapped index is
		/// toggled in the list: "0,2" tapped on 2 gives "0", and tapped on 1 gives "0,2,1".
		/// Otherwise the tapped index replaces the list. Trim drops the leading comma that appears
		/// when adding to an empty value, so adding 1 to "" gives "1".
		/// </summary>
		void HandleTouchUpInsideCheckBox (object sender, EventArgs args)
		{
			if (Enabled) {
				var clicked = (int)((UIButton)sender).Tag;
		
				var curVal = m_checkItem.SelectedPredefinedChoice!= null ? m_checkItem.SelectedPredefinedChoice.ToString() : "";

				if (m_checkItem.MultipleSel) {
						if (curVal.Split (',').Contains (clicked.ToString ())) {
							curVal = string.Join (",", curVal.Split (',').Where (s => s != clicked.ToString ()));
						} else {
							curVal = curVal + "," + clicked;
						}
				} else {
						curVal = clicked.ToString ();
			    }

				m_checkItem.SelectedPredefinedChoice = curVal.Trim (',');

				UpdateCheckboxStatus ();
			}
		}

		/// <summary>
		/// Shows the red image on buttons whose Tag appears in the comma-separated selection and
		/// the grey image on the rest. With no item or no choices, only the number label's
		/// background is reset.
		/// </summary>
		private void UpdateCheckboxStatus()
		{
			if (m_checkItem != null && m_checkItem.PredefinedChoices.Count>0) {
				var curVal = m_checkItem.SelectedPredefinedChoice != null ? m_checkItem.SelectedPredefinedChoice.ToString () : "";
				var choices = curVal.Split (',');

				foreach (var checkbox in m_checkboxes) {
					if (choices.Contains (checkbox.Tag.ToString ())) {
						checkbox.SetImage (UIImage.FromFile ("checkbox_red.png"), UIControlState.Normal);
					} else {
						checkbox.SetImage (UIImage.FromFile ("checkbox_grey.png"), UIControlState.Normal);
					}
				}
			} else {
				labIndex.BackgroundColor = labLabel.BackgroundColor;
			}
		}
	}
}
