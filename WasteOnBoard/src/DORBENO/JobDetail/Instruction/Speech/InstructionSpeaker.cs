using Dalvaria.WasteOnBoard.Util;
using WasteOnBoard.DORBENO.Viewmodels;

namespace WasteOnBoard.DORBENO.JobDetail.Instruction.Speech
{
	/// <summary>
	/// Reads an instruction aloud: its title, then its text.
	/// </summary>
	public class InstructionSpeaker
	{
		public static InstructionSpeaker Instance { get; } = new InstructionSpeaker();

		public void ReadInstruction(InstructionViewModel instruction)
		{
			TextToVoice.Speak(instruction.Title + ". " + instruction.InstructionText);
		}
	}
}
