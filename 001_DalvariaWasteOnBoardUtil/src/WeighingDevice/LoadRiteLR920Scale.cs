using System;
using Dalvaria.WasteOnBoard.Util.Periphery;

namespace Dalvaria.WasteOnBoard.Util.WeighingDevice
{
	/// <summary>
	/// Demonstrates weight scale support to WasteOnBoard.
	/// </summary>
	public class LoadRiteLR920Scale : Scale
	{
		private const string LogSource = "LoadRiteLR920Scale";

		public LoadRiteLR920Scale(DataProvider dataProvider) : base(dataProvider)
		{
		}

		/// <summary>
		/// These events are declared here in addition to the add, subtract and update events
		/// inherited from the scale.
		/// </summary>
		public event EventHandler<WeightUpdatedEventArgs> TimedOut;
		public event EventHandler<WeightUpdatedEventArgs> Recalled;
		public event EventHandler<WeightUpdatedEventArgs> ShortTotal;
		public event EventHandler<WeightUpdatedEventArgs> LongTotal;
	}
}
