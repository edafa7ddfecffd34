using System;
using MapKit;
using CoreLocation;

using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Map
{
	/// <summary>
	/// Fixed-position map annotation for a depot; moving it throws.
	/// </summary>
	public class DepotAnnotation : MKAnnotation
	{
		public DepotAnnotation (Depot job)
		{
		}

		public override void SetCoordinate (CLLocationCoordinate2D value)
		{
			throw new InvalidOperationException ();
		}

		public override string Title
		{
			get
			{
				return  "";
			}
		}

		public override string Subtitle
		{
			get
			{
				return  "";
			}
		}
	}
}
