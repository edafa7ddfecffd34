using System;
using CoreGraphics;
using UIKit;

namespace WasteOnBoard
{
	/// <summary>
	/// A message laid over the screens; its button raises Forward so the app moves past it.
	/// </summary>
	public class OverLayView : UIView
	{
		readonly UILabel m_messageLabel;
		readonly UIButton m_forwardButton;

		public event EventHandler Forward;

		public OverLayView (CGRect frame) : base (frame)
		{
			m_messageLabel = new UILabel (new CGRect (0, 0, frame.Width, frame.Height - 50));
			m_forwardButton = new UIButton (new CGRect (0, frame.Height - 50, frame.Width, 50));
			m_forwardButton.SetTitle (TextConstants.Label.Done, UIControlState.Normal);
			m_forwardButton.TouchUpInside += (sender, e) => Forward?.Invoke (this, EventArgs.Empty);
			AddSubview (m_messageLabel);
			AddSubview (m_forwardButton);
		}

		public string Message {
			get { return m_messageLabel.Text; }
			set { m_messageLabel.Text = value; }
		}
	}
}
