using System.Collections.ObjectModel;
using Dalvaria.WasteOnBoard.Model.Compost;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.Consortium;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.Welcome;
using Dalvaria.WasteOnBoard.Model.Gully;
using Dalvaria.WasteOnBoard.Model.Dorbeno;
using Dalvaria.WasteOnBoard.Model.Job_;
using Dalvaria.WasteOnBoard.Model.Parcels;
using Dalvaria.WasteOnBoard.Model.Performance;
using Dalvaria.WasteOnBoard.Model.Privileges;
using Dalvaria.WasteOnBoard.Model.Questionnaire;
using Dalvaria.WasteOnBoard.Model.Recycling;
using Dalvaria.WasteOnBoard.Model.Regular;
using Dalvaria.WasteOnBoard.Model.Residential;
using Dalvaria.WasteOnBoard.Model.RouteE;
using Dalvaria.WasteOnBoard.Model.Settings;
using Dalvaria.WasteOnBoard.Util.HandheldDevice;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Keyed collection of the device features, one IFeature per Feature key.
	/// </summary>
	internal class DeviceFeatureCollection : KeyedCollection<Feature, IFeature>
	{
		public DeviceFeatureCollection()
		{
		}
	}
}
