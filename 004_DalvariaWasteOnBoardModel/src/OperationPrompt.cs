namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// How the driver is asked about an incoming operation.
	/// </summary>
	public enum OperationPrompt
	{
		None,
		AcceptOrReject,
		Acknowledge,
		AskDriverToAcceptOrReject
	}
}
