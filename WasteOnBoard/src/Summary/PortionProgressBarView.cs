/*
 * Draws a horizontal bar of coloured portions laid end to end from the left, each filling its
 * percent of the drawn width. Progress replaces every portion with one green one and asks for a
 * redraw; Portions hands out the live list for callers to fill. PortionWidth falls back to the
 * frame width until it is set, while Draw measures against the rect it is given.
 */
using System;
using System.Collections.Generic;
using Foundation;
using UIKit;
using CoreGraphics;
using CoreAnimation;
using Dalvaria.WasteOnBoard.UILib;

namespace WasteOnBoard.Summary
{
    public partial class PortionProgressBarView : UIView
    {
		public List<Portion> m_portions = new List<Portion>{};

		public PortionProgressBarView (IntPtr handle) : base (handle)
		{
		}

		public PortionProgressBarView (CGRect frame) : base(frame)
		{
		}

		void CreateCurveAndShadow()
		{
		}
		public List<Portion> Portions
		{
			get
			{
				return m_portions;
			}
		}
		/// <summary>
		/// Shows one segment of the given percent.
		/// </summary>
		public int Progress
		{
			set
			{
				m_portions.Clear();
				m_portions.Add(new Portion("Progress", value, UIColor.Green));
				SetNeedsDisplay();
			}
		}
		nfloat? m_portionWidth;

		/// <summary>
		/// The width the portions share; the bar is uninitiated until it is set.
		/// </summary>
		public nfloat PortionWidth
		{
			// Until set, the frame width; IfUninitiated reports whether it has been set.
			get { return m_portionWidth ?? Frame.Width; }
			set { m_portionWidth = value; SetNeedsDisplay(); }
		}

		public bool IfUninitiated
		{
			get { return m_portionWidth == null; }
		}

        public override void Draw (CGRect rect)
		{
			Tool.EntryPoint();

			float margin = 0; // 0px on left & right;
			float width = (float)(rect.Width - 2 * margin);

			float x = 0;
			foreach( Portion np in m_portions )
			{
				
				// With a 300-point rect, a 25 percent portion fills 75 points and the next one
				// starts at x 75.
				float progress = np.Percent * ( width )/100;

				UIColor.White.SetStroke();
				// Each portion strokes a white 2-point border, the full bar width and 41 high,
				// starting one point left of its own x.
				UIBezierPath border = UIBezierPath.FromRect( new CGRect(x-1, 0, width+1, 41) );
				border.LineWidth = 2.0f;
				border.Stroke();
				np.Color.SetFill();
				UIBezierPath progressRect = UIBezierPath.FromRect( new CGRect(x, 0, progress, 40) );
				progressRect.Fill();
				x += progress;

			}


		}
		public class Portion
		{
			float m_percent;
			public Portion (string name, float percent, UIColor color)
			{
				Name = name;
				m_percent = percent;
				Color = color;
			}
			public string Name { get; set; }
			public float Percent
			{
				get
				{
					return m_percent;
				}
				set
				{
					m_percent = value;
				}
			}
			public UIColor Color { get; set; }
		}
    }
}
