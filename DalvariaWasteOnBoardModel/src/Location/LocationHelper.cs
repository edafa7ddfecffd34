/*
 * Holds a coordinate tolerance constant and the mileage units, each unit with a short
 * SREnumDescription text.
 */
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.Location
{
	public static class LocationHelper
	{
    public const double CoordinationEpsilon = 0.0001;

		public enum MileageMeasure
    {
  		[SREnumDescription("KM")]
      Kilometer,
  		[SREnumDescription("M")]
    	Miles,
  		[SREnumDescription("NM")]
    	NauticalMiles
		}
	}
}
