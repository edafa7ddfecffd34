/*
 * Map pin for one fuel station; position, title and subtitle are read from the station on each
 * access, so they follow its current coordinates, name and address.
 */
using System;
using MapKit;
using CoreLocation;

using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Map
{
	public class FuelStationAnnotation : MKAnnotation
	{
		public FuelStationAnnotation (FuelStation job)
		{
			FuelStation = job;
		}

		/// <summary>The fuel station this pin marks.</summary>
		public FuelStation FuelStation { get; private set; }

		public override CLLocationCoordinate2D Coordinate
		{
			get { return new CLLocationCoordinate2D (FuelStation.Latitude, FuelStation.Longitude); }
		}

		public override void SetCoordinate (CLLocationCoordinate2D value)
		{
			// Moving the pin throws; its position comes only from the station.
			throw new InvalidOperationException ();
		}

		public override string Title
		{
			get
			{
				return FuelStation.Name;
			}
		}

		public override string Subtitle
		{
			get
			{
				return FuelStation.Address;
			}
		}
	}
}
