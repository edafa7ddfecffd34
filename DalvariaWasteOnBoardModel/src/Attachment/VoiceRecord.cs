using System;

namespace Dalvaria.WasteOnBoard.Model.Attachment
{
	///<summary>
	///Voice record on a docket
	///</summary>
	[Serializable]
	class VoiceRecord
	{
		public VoiceRecord()
		{
		}
	}
}
