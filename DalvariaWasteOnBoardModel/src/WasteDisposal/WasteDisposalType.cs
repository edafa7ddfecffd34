using System;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.WasteDisposal
{
	//This property is int so it ca be set by user in settings
	//Values are defining the default wasteDisposalType
	//until the user defines the different type.
	//Homebase here means start wastedisposal location = end wastedisposal location
	//Auto means the sum of distance to wastegroup is minimal
	public enum WasteDisposalType
	{
		/// <summary>
		/// Values start at 1 and are kept as int in settings, so renumbering would change what
		/// saved settings mean.
		/// </summary>
		[SREnumDescription("Internal")]
		Homebase = 1,
		[SREnumDescription("External")]
		External = 2,
		
		[SREnumDescription("Route")]
		Route = 3, 		
		[SREnumDescription("Single order")]
		Job = 4,
		
		/// <summary>
		/// Descriptions are the labels shown to the user, not the member names.
		/// </summary>
		[SREnumDescription("On orderline")]
		Orderline = 5
	}
}
