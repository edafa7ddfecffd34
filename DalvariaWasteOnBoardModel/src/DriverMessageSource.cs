namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Who wrote a driver message: a dispatcher, a dispatcher on Dalvaria, or the driver.
	/// </summary>
	public enum DriverMessageSource
	{
		Dispatcher,
		DispatcherOnDalvaria,
		Driver
	}
}
