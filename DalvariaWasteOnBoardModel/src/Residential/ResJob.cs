/*
 * Residential job that adds nothing to Job beyond its own type.
 */
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model.Config;

namespace Dalvaria.WasteOnBoard.Model.Residential
{
	[System.Serializable]
	public class ResJob : Job
	{
		public ResJob()
		{
		}
	}
}
