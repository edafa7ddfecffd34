namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Updates
{
	/// <summary>
	/// Uses the base update check behavior unchanged.
	/// </summary>
	public class UpdateCheckFeature : Model.Features.UpdateCheckFeature
	{
	}
}
