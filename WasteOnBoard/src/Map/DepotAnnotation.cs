/*
 * Map pin for one depot: its position, title and subtitle are read from the depot on each access,
 * so they follow its current coordinates, name and address.
 */
using System;
using MapKit;
using CoreLocation;

using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Map
{
	public class DepotAnnotation : MKAnnotation
	{
		public DepotAnnotation (Depot job)
		{
			Depot = job;
		}

		/// <summary>The depot this pin marks.</summary>
		public Depot Depot { get; private set; }

		public override CLLocationCoordinate2D Coordinate
		{
			get { return new CLLocationCoordinate2D (Depot.Latitude, Depot.Longitude); }
		}

		public override void SetCoordinate (CLLocationCoordinate2D value)
		{
			// The pin cannot be moved.
			throw new InvalidOperationException ();
		}

		public override string Title
		{
			get
			{
				return Depot.Name;
			}
		}

		public override string Subtitle
		{
			get
			{
				return Depot.Address;
			}
		}
	}
}
