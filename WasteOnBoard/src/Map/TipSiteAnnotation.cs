/*
 * Map pin for one tip site; position, title and subtitle are read from the site on each access, so
 * they follow its current coordinates, name and address.
 */
using System;
using MapKit;
using CoreLocation;

using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Map
{
	public class TipSiteAnnotation : MKAnnotation
	{
		public TipSiteAnnotation (TipSite job)
		{
			TipSite = job;
		}

		/// <summary>The tip site this pin marks.</summary>
		public TipSite TipSite { get; private set; }

		public override CLLocationCoordinate2D Coordinate
		{
			get { return new CLLocationCoordinate2D (TipSite.Latitude, TipSite.Longitude); }
		}

		public override void SetCoordinate (CLLocationCoordinate2D value)
		{
			// Setting a coordinate always throws.
			throw new InvalidOperationException ();
		}

		public override string Title
		{
			get
			{
				return TipSite.Name;
			}
		}

		public override string Subtitle
		{
			get
			{
				return TipSite.Address;
			}
		}
	}
}
