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

		/// <summary>A station the office has withdrawn stays known but is not offered for new stops.</summary>
		public bool Active = true;
	}
}
