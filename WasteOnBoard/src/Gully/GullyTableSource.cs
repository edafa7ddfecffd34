/*
 * Internal table source for a job's gullies, with its own cell reuse identifier and a list field
 * for the Gully rows.
 */
using UIKit;
using Foundation;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model.Gully;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.ExtensionMethods;

namespace WasteOnBoard.Gully
{
	internal class GullyTableSource : UITableViewSource
	{
		private const string CellIdentifier = "Gullycell";
		List<Dalvaria.WasteOnBoard.Model.Gully.Gully> _gullies;

	    public GullyTableSource(Dalvaria.WasteOnBoard.Model.Job job)
        {
        }
    }
}
