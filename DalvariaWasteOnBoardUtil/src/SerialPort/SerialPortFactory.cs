/*
 * Holds only a parameterless constructor; it creates no ports.
 */
namespace Dalvaria.WasteOnBoard.Util.SerialPort
{
	public class SerialPortFactory
	{
		public SerialPortFactory()
		{
		}
	}
}
