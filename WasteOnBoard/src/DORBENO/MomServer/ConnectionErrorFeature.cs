/*
 * Connection-error feature: it reports the kind Feature.ConnectionErrorMom and hands the message
 * on to the app delegate's login screen.
 */
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Features;

namespace WasteOnBoard.DORBENO.MomServer
{
  public class ConnectionErrorFeature : IConnectionError
  {

    public ConnectionErrorFeature()
    {
    }

    public void ShowLoginScreen(string msg)
    {
      AppDelegateCommon.SharedInstance.ShowLoginScreen(msg);
    }

    public Feature Kind
    {
      get { return Feature.ConnectionErrorMom; }
    }
  }
}
