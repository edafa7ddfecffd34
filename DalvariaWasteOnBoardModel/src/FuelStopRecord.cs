/*
 * One fuel stop: the station, the time, and the odometer, cost and litres, each held both as a
 * string and as a number field that nothing here keeps in step.
 */
using System;


namespace Dalvaria.WasteOnBoard.Model
{
	[Serializable]
	public class FuelStopRecord
	{
		public string FuelStationId;
		public string FuelStationName;
		public DateTime FuelStopAt;

		public string Odometer;
		public int OdometerInt;
		public string Cost;
		public float CostFloat;
		public string QtyInLitres;
		public float QtyInLitresFloat;
		public string ReceiptNum;
		public int Id;
	}
}
