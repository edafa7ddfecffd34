/*
 * A weight reading as a float together with its unit; the scales build it from parsed text.
 */
using System.Globalization;

namespace Dalvaria.WasteOnBoard.Util.WeighingDevice
{
	public struct WeightData
	{
		private static CultureInfo _enUSCulture = null;

		public float Weight;
		public UnitOfMessure Unit;

		/// <summary>
		/// Chaining this() zeroes every field first, so Unit is left at the enum's zero value.
		/// </summary>
		public WeightData(float weight) : this()
		{
			Weight = weight;
		}

		public WeightData(float weight, UnitOfMessure unit)
		{
			Weight = weight;
			Unit = unit;
		}

		public static CultureInfo DefaultCulture { get { return _enUSCulture; } }
	}
}
