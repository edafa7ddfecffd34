/*
 * Feature contract for showing the login screen with a message.
 */
namespace Dalvaria.WasteOnBoard.Model.Features
{
	public interface IConnectionError : IFeature
	{
		void ShowLoginScreen(string msg);
	}

    
}
