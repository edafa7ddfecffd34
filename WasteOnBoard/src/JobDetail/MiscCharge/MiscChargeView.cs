/*
 * Shows one miscellaneous charge as a table cell loaded from a nib, with its description, its
 * total amount and a delete button. AwakeFromNib wires the button and moves it into the cell's
 * background view. Data stores the charge item and UpdateView copies its fields onto the labels,
 * so Data has to be set before UpdateView runs. Pressing delete raises DeleteMe, and Enabled shows
 * or hides the button.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.MiscCharge;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.JobDetail.MiscCharge
{	
	[Register ("MiscChargeView")]
	public class MiscChargeView : UITableViewCell, ICardItem
	{
		#region Constructors

        public static readonly NSString Key = new NSString("MiscChargeView");

		public static readonly UINib Nib;
		
		#endregion
		public MiscChargeView(IntPtr handle) : base (handle)
		{
		}

		#region Model
		
		// The data model
		private MiscChargeItem m_data;
		
		public MiscChargeItem Data
		{
			set { 
				// Only stores the item; the labels change when UpdateView is next called.
				m_data = value;
			}
		}
		#endregion

		public bool Enabled
		{
			set { 
				// Turning the cell off hides the delete button instead of disabling it.
				btnDelete.Hidden = !value;
			}
		}
		
		
		#region Events to controller
		
		public event EventHandler DeleteMe;
		#endregion
		
		#region Event handling
		
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			btnDelete.TouchUpInside += OnDeleteClicked;
			

            // The delete button is moved into a new background view, so it sits behind the cell
            // content.
            var bgView = new UIView ();
            bgView.AddSubview (btnDelete);

            BackgroundView = bgView;

            btnDelete.SetImage (UIImage.FromBundle ("minus.png"), UIControlState.Normal);
            btnDelete.SetImage (UIImage.FromBundle ("blue_minus.png"), UIControlState.Disabled);
		}
		
		private void OnDeleteClicked (object sender, EventArgs args)
		{
			// The cell itself is the sender, so one handler on the owner can tell which row asked
			// to be removed.
			if (DeleteMe != null)
				DeleteMe(this, EventArgs.Empty);
		}
		
		#endregion
		#region IUpdatableView Members
		public void UpdateView ()
		{
			labDescription.Text = m_data.Description;
			// The price (the line's total amount) uses the default ToString of its type, with no currency format.
			labPrice.Text = m_data.TotalAmount.ToString ();

			BackgroundColor = UIColor.White;
		}
		
		#endregion
		#region ICardItem Members
		
		public event EventHandler CardItemUpdated;
		
		public UIView CardView
		{
			get { return null; }
		}
		
		#endregion

		[Outlet]
		UIButton btnDelete { get; set; }

		[Outlet]
		UILabel labDescription { get; set; }

		[Outlet]
		UILabel labPrice { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (btnDelete != null) {
				btnDelete.Dispose ();
				btnDelete = null;
			}

			if (labDescription != null) {
				labDescription.Dispose ();
				labDescription = null;
			}

			if (labPrice != null) {
				labPrice.Dispose ();
				labPrice = null;
			}
		}
    }
}
