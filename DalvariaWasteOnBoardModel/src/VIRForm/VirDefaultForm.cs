/*
 * Static class in the VIR form model, marked Serializable.
 */
using System;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.VIRForm
{
	[Serializable]
	public static class VirDefaultForm
	{
	}
}
