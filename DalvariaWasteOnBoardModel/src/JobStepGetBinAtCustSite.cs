/*
 * Job step holding a bin's serial number, type and count; the serial number is not required by
 * default.
 */
namespace Dalvaria.WasteOnBoard.Model
{
	public class JobStepGetBinAtCustSite : JobStep
	{
		public bool BinSerialNumRequired;
		public string BinSerialNum;
		public string BinType;
		public int BinCount;

		public JobStepGetBinAtCustSite()
			: base(null)
		{
			BinSerialNumRequired = false;
		}
	}
}
