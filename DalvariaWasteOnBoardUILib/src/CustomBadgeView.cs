using Foundation;
using System;
using System.CodeDom.Compiler;
using UIKit;
using CoreGraphics;

namespace Dalvaria.WasteOnBoard.UILib
{
	/// <summary>
	/// Rounded badge showing a short text such as an unread count. Colours and sizes are public
	/// fields, so set them before the view is drawn.
	/// </summary>
	public class CustomBadgeView : UIView
	{
		#region Private Variable
		private string m_badgeText;
		public UIColor BadgeTextColor;
		public UIColor BadgeInsetColor;
		public UIColor BadgeFrameColor;
		public float BadgeTextFontSize;
		#endregion

		#region Public Property
		private float FrameLineWidth { get; set; }
		/// <summary>
		///Sets the BadgeText property and redraws the view 
		/// </summary>    
		public string BadgeText {
			// This redraws but does not resize the badge. Call AdjustBadgeSize afterwards when the
			// text length can change.
			set {
				m_badgeText = value;
				SetNeedsDisplay();
			}
		}
        
		public bool HasFrame;
        
		public bool HasShining;
        
		public bool HasShadow;
        
		/// <summary>
		/// Sets the frame line width and redraws the view
		/// </summary>
		public float BadgeFrameLineWidth {
			set {
				FrameLineWidth = value;
				SetNeedsDisplay();
			}
		}
        
		public float BadgeCornerRoundness;
        
		public float BadgeScaleFactor;
        
		#endregion

		/// <summary>
		/// Initialize badge.
		/// </summary>
		/// <param name='badgeString'>
		/// Text to be show in the badge
		/// </param>
		/// <param name='scale'>
		/// Scale size of the badge
		/// </param>
		public CustomBadgeView(string badgeString, float scale, bool shining)
		{
			m_badgeText = badgeString;
			BadgeTextColor = UIColor.White;
			BadgeInsetColor = UIColor.Red;
			BadgeFrameColor = UIColor.White;
			BadgeCornerRoundness = 0.40f;
			BadgeScaleFactor = scale;
			BadgeTextFontSize = 14.0f;
			HasShadow = true;
			HasShining = shining; 
			BackgroundColor = UIColor.Clear;      
		}

		/// <summary>
		/// Drawing order matters: fill first, then the shine, then the frame. Each later layer
		/// paints over the earlier ones.
		/// </summary>
		public override void Draw(CoreGraphics.CGRect rect)
		{
			CGContext context = UIGraphics.GetCurrentContext();
			UIGraphics.PushContext(context);

			DrawRoundedRect(context, rect);
			UIGraphics.PopContext();

			if (HasShining) {
				DrawShine(context, rect);
			}

			if (HasFrame) {
				DrawFrame(context, rect);
			}
		}

		#region Resizing methods

		/// <summary>
		/// Sets the badge size to its conatining text.
		/// </summary>
		public void AdjustBadgeSize()
		{
			AdjustBadgeSize(new NSString(m_badgeText));
		}

		/// <summary>
		/// Sets the badge frame to this string's size
		/// </summary>
		public void AdjustBadgeSize(NSString badgeString)
		{
			var attrs = new UIStringAttributes();
			attrs.Font = UIFont.BoldSystemFontOfSize(BadgeTextFontSize);
			CGSize stringFrame = badgeString.GetSizeUsingAttributes(attrs);
			// Narrow text gets a width equal to its height, giving a near-circle. Otherwise the
			// width is the text width plus one font size on each side, and the height is the text
			// height plus 6. For example, at font 14 a text measuring 8x17 gives 17x23, and one
			// measuring 30x17 gives 58x23.
			Frame = new CGRect(Frame.X, Frame.Y, stringFrame.Width < stringFrame.Height ? stringFrame.Height : stringFrame.Width + 2 * (float)BadgeTextFontSize, stringFrame.Height + 6);
		}

		#endregion

		#region Drawing methods

		/// <summary>
		/// Draws a rounded rect from CoreGraphics.
		/// </summary>
		/// <param name='context'>
		/// A CGContext
		/// </param>
		/// <param name='rect'>
		/// A CGRect
		/// </param>
		private void DrawRoundedRect(CGContext context, CGRect rect)
		{
			// The corner radius scales with height. For example, a 23pt-high badge at roundness
			// 0.40 gets a radius of 9.2.
			nfloat radius = rect.Size.Height * BadgeCornerRoundness;

			var aRoundedRect = UIBezierPath.FromRoundedRect(Bounds, radius);

			BadgeInsetColor.SetColor();
			UIColor.FromWhiteAlpha(1.0f, 1.0f).SetStroke();
			aRoundedRect.Fill();
			aRoundedRect.Stroke();
		}

		/// <summary>
		/// Draws the shine.
		/// </summary>
		/// <param name='context'>
		/// Context.
		/// </param>
		/// <param name='rect'>
		/// Rect.
		/// </param>
		private void DrawShine(CGContext context, CGRect rect)
		{
			// Clip stays on the context until RestoreState, so the save/restore pair keeps the
			// clip from affecting the frame drawn next.
			context.SaveState();

			nfloat radius = rect.Size.Height * BadgeCornerRoundness;
			nfloat maxx = rect.GetMaxX();
			nfloat midx = rect.GetMidX();
			nfloat maxy = rect.GetMaxY() - 1.0f;
			nfloat miny = rect.GetMinY() - 1.0f;

			context.MoveTo(maxx, midx);
			context.AddArcToPoint(maxx, maxy, midx, maxy, radius);
			context.AddArcToPoint(rect.GetMinX(), maxy, rect.GetMinX(), midx, radius);
			context.AddArcToPoint(rect.GetMinX(), rect.GetMinY(), midx, miny, radius);
			context.AddArcToPoint(maxx, rect.GetMinY(), maxx, midx, radius);
			context.ClosePath();
			context.Clip();
			
			nfloat[] locations = new nfloat[] { 0.0f, 1.0f };
			nfloat[] components = new nfloat[] {
				1.0f, 1.0f, 1.0f, 0.35f,
				1.0f, 1.0f, 1.0f, 0.06f
			};

			CGColorSpace space = CGColorSpace.CreateDeviceRGB();
			CGGradient gradient = new CGGradient(space, components, locations);
			CGPoint start = new CGPoint(0.0f, 0.0f);
			// The gradient fades from 35% to 6% white alpha, top to bottom, over the rect height
			// times BadgeScaleFactor.
			CGPoint end = new CGPoint(0.0f, rect.Height * BadgeScaleFactor);

			context.DrawLinearGradient(gradient, start, end, 0);
			context.RestoreState();
		}

		/// <summary>
		/// Draws the frame.
		/// </summary>
		/// <param name='context'>
		/// Context.
		/// </param>
		/// <param name='rect'>
		/// Rect.
		/// </param>
		private void DrawFrame(CGContext context, CGRect rect)
		{
			context.SaveState();

			BadgeFrameColor.SetColor();
			UIGraphics.GetCurrentContext();

			nfloat radius = rect.Size.Height * BadgeCornerRoundness;
			nfloat maxx = rect.GetMaxX();
			nfloat midx = rect.GetMidX();
			nfloat maxy = rect.GetMaxY() - 1;
			nfloat miny = rect.GetMinY() - 1;

			context.MoveTo(maxx, midx);
			context.AddArcToPoint(maxx, maxy, midx, maxy, radius);
			context.AddArcToPoint(rect.GetMinX(), maxy, rect.GetMinX(), midx, radius);
			context.AddArcToPoint(rect.GetMinX(), rect.GetMinY(), midx, miny, radius);
			context.AddArcToPoint(maxx, rect.GetMinY(), maxx, midx, radius);
			context.ClosePath();

			context.SetLineWidth(2.0f);
			context.DrawPath(CGPathDrawingMode.Stroke);
			context.RestoreState();
		}
		#endregion
	}
}
