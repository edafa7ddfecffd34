/*
 * Holds a customer's signature as strokes of points, with the pad's width and height and a
 * write-only position. The PrintName setter turns a text of strokes into Lines and adds them to
 * any strokes already held. UnserializeLines only keeps its text in a field and leaves Lines
 * unchanged.
 */
using System;
using System.Collections.Generic;
using CoreGraphics;

namespace Dalvaria.WasteOnBoard.Model.Attachment
{
	///<summary>
	///Describes a customer signature on a docket
	///</summary>
	[Serializable]
	public class Signature
	{
		public Signature()
		{
			Longitude = Latitude = 0;
		}

		private List<List<CGPoint>> _lines;
		public List<List<CGPoint>> Lines
		{
			get { return _lines; }
			set { _lines = value;  }
		}

		public nfloat Width;
		public nfloat Height;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private double _latitude;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private double _longitude;

		public double Latitude
		{
			set { _latitude = value; }
		}
	
		public double Longitude
		{
			set { _longitude = value; }
		}
        

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string serializedLines;

		public void UnserializeLines(string serlines)
		{
			serializedLines = serlines;
		}


		public string PrintName
		{
			set 
			{
				if(_lines == null)
				_lines = new List<List<CGPoint>>();

				// Strokes are split on ';' and each stroke into numbers on ','. The numbers are
				// read as x,y pairs with float.Parse, which throws on a bad number. Example:
				// "1,2,3,4;5" gives one stroke (1,2),(3,4); the lone 5 makes no pair, so its empty
				// stroke is skipped.
				var lines = value.Split(';');
				foreach(var line in lines)
				{
					var line_points = line.Split(',');
					var onelnePoints = new List<CGPoint>();
					int index = 0;
					while (index + 1 < line_points.Length)
					{
						var p_x = float.Parse(line_points[index]);
						var p_y = float.Parse(line_points[index + 1]);
						onelnePoints.Add (new CGPoint(p_x, p_y));
						index += 2;
					}
					if (onelnePoints.Count > 0)
						_lines.Add (onelnePoints);
				}
			}
		}

	}
}
