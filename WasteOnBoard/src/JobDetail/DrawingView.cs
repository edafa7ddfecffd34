/*
 * Keeps a freehand drawing, such as a signature, in two forms: one CGPath that is stroked on
 * screen, and a list of point strokes that can be saved. Touches build the drawing. GetLinesData
 * adds strokes given in view coordinates, while SetLinesData scales strokes given as fractions by
 * OriginalWidth and OriginalHeight. The Signature property turns the strokes into fractions of the
 * current frame and back, so path and lines must change together for the two forms to match. Every
 * change calls SetNeedsDisplay, and Draw then strokes the path.
 */
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.Attachment;

namespace WasteOnBoard.JobDetail
{
    [Register("DrawingView")]
	internal class DrawingView : UIView {
		// Path of current drawing
		private CGPath path;
		// The strokes of the path, in view coordinates, so the drawing can be kept as a Signature.
		private List<List<CGPoint>> lines = new List<List<CGPoint>>();

		/// <summary>
		/// Stroke colour; while it is unset, DrawOnCGContext draws in red.
		/// </summary>
		private UIColor m_lineColor;

        public bool IsReadonly;

 
		/// <summary>
		/// SetLinesData multiplies each stored fraction by this size; the Signature setter sets it
		/// to the current frame before loading.
		/// </summary>
		public nfloat OriginalWidth;
		public nfloat OriginalHeight;
		
		#region "ctor's"

		public DrawingView (IntPtr handle) : base (handle)
		{
			path = new CGPath();
		}

		/// <summary>
		/// Points are used as given, with no scaling, and copied into lines so a later Signature
		/// reads them; an empty stroke is skipped.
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
				this.lines.Add(new List<CGPoint>(arrayPoints));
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
				return path.IsEmpty;						
			}
		}

		public void ClearLines() {
			path = new CGPath();
			lines = new List<List<CGPoint>>();
            this.SetNeedsDisplay();
		}

		/// <summary>
		/// The drawing as a Signature (strokes as fractions of the view size, like SetLinesData
		/// reads them); null while nothing is drawn. Setting one replaces the drawing, and null
		/// clears it.
		/// </summary>
		public Signature Signature
		{
			get
			{
				if (IsEmpty)
					return null;
				// A zero-size frame divides by 1 instead of 0. Example: with a 200x100 frame, the
				// point (50,25) becomes (0.25,0.25).
				var width = Frame.Width > 0 ? Frame.Width : 1;
				var height = Frame.Height > 0 ? Frame.Height : 1;
				var relative = new List<List<CGPoint>>();
				foreach (var stroke in lines)
					relative.Add(stroke.ConvertAll(p => new CGPoint(p.X / width, p.Y / height)));
				return new Signature { Lines = relative, Width = Frame.Width, Height = Frame.Height };
			}
			set
			{
				ClearLines();
				if (value == null || value.Lines == null)
					return;
				OriginalWidth = Frame.Width;
				OriginalHeight = Frame.Height;
				SetLinesData(value.Lines);
			}
		}

		#region "Loading Drawing from server"

		public void SetLinesData (List<List<CGPoint>> lines)
		{
			foreach (List<CGPoint> arrayPoints in lines)
			{
				if (arrayPoints.Count > 0) {
					var startPoint = arrayPoints[0]; 
					// Reverses the Signature getter: (0.25,0.25) with an original size of 200x100
					// gives (50,25) again.
					startPoint = new CGPoint(startPoint.X * OriginalWidth, startPoint.Y * OriginalHeight);
					path.MoveToPoint(startPoint);
					var stroke = new List<CGPoint> { startPoint };
					this.lines.Add(stroke);
					
					for (int i = 1; i < arrayPoints.Count; i++) {
						var nextPoint = new CGPoint(arrayPoints[i].X * OriginalWidth, arrayPoints[i].Y * OriginalHeight);
						path.AddLineToPoint(nextPoint);
						stroke.Add(nextPoint);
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

		public void DrawOnCGContext(CGContext gctx)
		{
			gctx.SetLineCap (CGLineCap.Round);
			gctx.SetLineJoin (CGLineJoin.Round);
			gctx.SetLineWidth (2.0f);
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
			// A new touch starts the drawing over: path and lines are replaced, so only the stroke
			// from this touch is kept.
			path = new CGPath(); //create a new path
			var point = touch.LocationInView (this);
			path.MoveToPoint (point);
			lines = new List<List<CGPoint>> { new List<CGPoint> { point } };
			SetNeedsDisplay ();
			
			// raise the Touched event:
			if (Touched != null)
				Touched (this, new EventArgs ());
		}

		public override void TouchesMoved (NSSet touches, UIEvent evt)
		{
			var touch = (UITouch) touches.AnyObject; 
			var point = touch.LocationInView (this);
			path.AddLineToPoint (point);
			// Relies on TouchesBegan having opened a stroke to extend.
			lines[lines.Count - 1].Add(point);
			
			//Now tell the view to redraw what we just added
			SetNeedsDisplay ();
		}
		#endregion "Touch Events"
	}
}
