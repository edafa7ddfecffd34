using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using UIKit;

namespace WasteOnBoard.JobDetail
{
    [Register("DrawingView")]
	internal class DrawingView : UIView {
		// Path of current drawing
		private CGPath path;

		private UIColor m_lineColor;

        public bool IsReadonly;

 
		public nfloat OriginalWidth;
		public nfloat OriginalHeight;
		
		#region "ctor's"

		public DrawingView (IntPtr p) : base (p)
		{
			path = new CGPath();
		}

		/// <summary>
		/// Adds the points as absolute view coordinates onto the current path without clearing it;
		/// empty strokes are skipped so MoveToPoint is never called without a point.
		/// </summary>
		public void GetLinesData (List<List<CGPoint>> lines)
		{
			foreach (List<CGPoint> arrayPoints in lines)
			{
				if (arrayPoints.Count == 0)
					continue;
				path.MoveToPoint(arrayPoints[0]);
				for (int i = 1; i < arrayPoints.Count; i++) {
					path.AddLineToPoint(arrayPoints[i]);
				}
			}			
			this.SetNeedsDisplay();						
		}

		public UIColor LineColor
		{
			set { m_lineColor = value; }
		}

		#endregion "ctor's"


		public bool IsEmpty
		{
			get {
				// True until at least one point has been added after creation or clearing.
				return path.IsEmpty;						
			}
		}

		public void ClearLines() {
			// A new path replaces the old one, so cleared strokes cannot reappear on redraw.
			path = new CGPath();
            this.SetNeedsDisplay();
		}

		#region "Loading Drawing from server"

		/// <summary>
		/// Points are stored as fractions of the view size and scaled back up here, e.g. (0.5,
		/// 0.25) on a 400x200 view becomes (200, 50). OriginalWidth and OriginalHeight must be set
		/// first, or every point collapses to the origin.
		/// </summary>
		public void SetLinesData (List<List<CGPoint>> lines)
		{
			foreach (List<CGPoint> arrayPoints in lines)
			{
				if (arrayPoints.Count > 0) {
					var startPoint = arrayPoints[0]; 
					startPoint = new CGPoint(startPoint.X * OriginalWidth, startPoint.Y * OriginalHeight);
					path.MoveToPoint(startPoint);
					
					for (int i = 1; i < arrayPoints.Count; i++) {
						var nextPoint = new CGPoint(arrayPoints[i].X * OriginalWidth, arrayPoints[i].Y * OriginalHeight);
						path.AddLineToPoint(nextPoint);
					}
				}
			}
			this.SetNeedsDisplay();			
		}
		#endregion "Loading Drawing from server"

		public override void Draw (CGRect rect)
		{
			var gctx = UIGraphics.GetCurrentContext ();
			DrawOnCGContext (gctx);
		}

		/// <summary>
		/// Public so the same strokes can be rendered into another context, for example an image of
		/// the signature.
		/// </summary>
		public void DrawOnCGContext(CGContext gctx)
		{
			gctx.SetLineCap (CGLineCap.Round);
			gctx.SetLineJoin (CGLineJoin.Round);
			gctx.SetLineWidth (2.0f);
		    // Red is used when no line color has been set.
		    gctx.SetStrokeColor(m_lineColor == null ? UIColor.Red.CGColor : m_lineColor.CGColor);
			gctx.BeginPath ();
			gctx.AddPath (path);
			gctx.StrokePath ();
		}
		
		#region "Touch Events"
		//
		// Raises the Touch Event
		//
		public event EventHandler Touched;

		public override void TouchesBegan (NSSet touches, UIEvent evt)
		{
			var touch = (UITouch) touches.AnyObject;
			// Each new touch starts a fresh path, so only the most recent stroke is kept and
			// anything drawn earlier is discarded.
			path = new CGPath(); //create a new path
			var point = touch.LocationInView (this);
			path.MoveToPoint (point);
			SetNeedsDisplay ();
			
			// raise the Touched event:
			if (Touched != null)
				Touched (this, new EventArgs ());
		}

		public override void TouchesMoved (NSSet touches, UIEvent evt)
		{
			// Only one touch is followed; extra fingers in a multi-touch gesture are ignored.
			var touch = (UITouch) touches.AnyObject; 
			var point = touch.LocationInView (this);
			path.AddLineToPoint (point);
			
			//Now tell the view to redraw what we just added
			SetNeedsDisplay ();
		}
		#endregion "Touch Events"
	}
}
