/*
 * A depot's identity, name, street address and map coordinates.
 */
using System;


namespace Dalvaria.WasteOnBoard.Model
{
	[Serializable]
	public class Depot
	{
		public string Id;
		public string Name;

		public string Address;
		public double Latitude;
		public double Longitude;
	}
}
