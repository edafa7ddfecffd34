using System;


namespace Dalvaria.WasteOnBoard.Model
{
	[Serializable]
	public class FuelStation
	{
		public string Id;
		public string Name;

		public string Address;
		public double Latitude;
		public double Longitude;
	}
}
