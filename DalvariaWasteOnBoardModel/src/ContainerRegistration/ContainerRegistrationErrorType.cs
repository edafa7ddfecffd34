/*
 * Why an entered container number is refused, empty or invalid, each with a message.
 */
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.ContainerRegistration
{
	public enum ContainerRegistrationErrorType
	{
		[SREnumDescription("Container number can not be empty")]
		Empty,

		[SREnumDescription("Container number is invalid. Please enter the number manually")]
		Invalid
	}
}
