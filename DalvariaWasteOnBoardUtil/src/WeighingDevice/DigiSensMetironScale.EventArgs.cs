/*
 * Nested event data types for the scale. One adds a measurement status to a weight update, and the
 * other reports a status kind with a string value.
 */
using System;
using Dalvaria.WasteOnBoard.Util.Periphery;

namespace Dalvaria.WasteOnBoard.Util.WeighingDevice
{
	public partial class DigiSensMetironScale : Scale
	{
		/// <summary>
		/// Extends the base weight update with a StatusOfMeasure. Status has an internal setter, so
		/// only this assembly can change it later.
		/// </summary>
		public class DigiSensWeightEventArgs : WeightUpdatedEventArgs
		{
			public DigiSensWeightEventArgs(WeightData weight, StatusOfMeasure status)
				: base(weight)
			{
				Status = status;
			}

			public Dalvaria.WasteOnBoard.Util.WeighingDevice.DigiSensMetironScale.StatusOfMeasure Status { get; internal set; }
		}
		
		/// <summary>
		/// Pairs a StatusType with its string value. Both setters are internal.
		/// </summary>
		public class StatusEventArgs : EventArgs
		{
			public StatusEventArgs (StatusType status, string value)
			{
				Status = status;
				Value = value;
			}
			
			public StatusType Status { get; internal set; }
			
			public string Value { get; internal set; }
		}
	}
}
