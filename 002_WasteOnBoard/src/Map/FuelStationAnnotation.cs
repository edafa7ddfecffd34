using System;
using MapKit;
using CoreLocation;

using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Map
{
	/// <summary>
	/// Fixed-position map annotation for a fuel station; moving it throws.
	/// </summary>
	public class FuelStationAnnotation : MKAnnotation
	{
		public FuelStationAnnotation (FuelStation job)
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
				return "";
			}
		}

		public override string Subtitle
		{
			get
			{
				return "";
			}
		}
	}
}
