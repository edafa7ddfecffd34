/*
 * Keys each feature by its Kind, so Features can be looked up by Feature value and adding a second
 * feature of the same Kind throws.
 */
using System.Collections.ObjectModel;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.Gully;
using Dalvaria.WasteOnBoard.Model.Dorbeno;
using Dalvaria.WasteOnBoard.Model.Questionnaire;
using Dalvaria.WasteOnBoard.Model.Regular;
using Dalvaria.WasteOnBoard.Model.Residential;

namespace Dalvaria.WasteOnBoard.Model
{
	internal class DeviceFeatureCollection : KeyedCollection<Feature, IFeature>
	{
		public DeviceFeatureCollection()
		{
		}

		protected override Feature GetKeyForItem(IFeature item)
		{
			return item.Kind;
		}
	}
}
